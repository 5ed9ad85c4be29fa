namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// A sheathing configuration as its tree window edits it; the sheathing tabs refresh their
    /// pictures from it.
    /// </summary>
    public class SheathingConfigurationVM
    {
    }
}
