namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ViewModel
{
    /// <summary>Counts of the selection the start window shows.</summary>
    public class SelectedElementsInfo
    {
        public int TotalCount { get; set; }
        public int ValidCount { get; set; }
        public int EmptyMarkCount { get; set; }
        public bool ShowSelectedCounts { get; set; } = true;
    }
}
