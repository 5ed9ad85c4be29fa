namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>How a dimension or note of a view came to be there.</summary>
    public enum FrameDimensionInstanceType
    {
        Manual,
        Smart,
    }
}
