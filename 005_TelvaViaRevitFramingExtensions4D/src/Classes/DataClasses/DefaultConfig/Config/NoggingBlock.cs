namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config
{
    /// <summary>The settings of a row of nogging blocks.</summary>
    public class NoggingBlock
    {
    }
}
