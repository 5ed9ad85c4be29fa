namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails
{
    /// <summary>
    /// A smart details configuration as its tree window edits it; the detail tabs refresh their
    /// pictures from it.
    /// </summary>
    public class SmartDetailsConfiguration
    {
    }
}
