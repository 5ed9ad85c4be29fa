namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ViewModel
{
    /// <summary>How the workshop configuration window closed, and the configuration current at that time.</summary>
    public class SMResult
    {
        public bool? ShowResult { get; set; }

        public string Last { get; set; }
    }
}
