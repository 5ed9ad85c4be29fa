namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    /// <summary>The side of the frame a marking is printed on.</summary>
    public enum LayoutMarkingSideEnum
    {
        Outer,
        Inner
    }
}
