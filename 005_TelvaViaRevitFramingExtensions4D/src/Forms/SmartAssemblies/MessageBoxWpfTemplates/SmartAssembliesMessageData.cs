namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.MessageBoxWpfTemplates
{
    /// <summary>The content of a Smart Assemblies message box; Tag picks the template it is shown with.</summary>
    public class SmartAssembliesMessageData
    {
        public string Tag { get; set; }

        public SaveAsViewModel SaveAsViewModel { get; set; }
    }
}
