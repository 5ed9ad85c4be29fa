namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement
{
    /// <summary>How an added horizontal element joins the frame.</summary>
    public enum AdditionalHorizontalElementType
    {
        AddedToFrame,
        AddedAsExternalElement
    }
}
