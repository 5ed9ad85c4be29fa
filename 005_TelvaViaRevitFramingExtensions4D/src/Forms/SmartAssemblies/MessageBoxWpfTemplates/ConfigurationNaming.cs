namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.MessageBoxWpfTemplates
{
    /// <summary>A configuration's name before and after the save-as dialog; OverwriteExisting keeps the old name on purpose.</summary>
    public class ConfigurationNaming
    {
        public ConfigurationNaming(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        public string OldName { get; }

        public string NewName { get; set; }

        public bool OverwriteExisting { get; set; }
    }
}
