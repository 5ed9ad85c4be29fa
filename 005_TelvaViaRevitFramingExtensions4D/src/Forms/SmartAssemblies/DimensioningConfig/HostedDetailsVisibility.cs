/*
 * On/off flags for the views of hosted details, all starting off; each setter goes through Set, so
 * PropertyChanged is raised only when the value differs.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Which views of hosted steel or concrete details are dimensioned.</summary>
    public class HostedDetailsVisibility : NotifyingSettings
    {
        private bool _front;
        private bool _side;
        private bool _back;
        private bool _includePrecastConcreateToConreate;

        public bool Front { get => _front; set => Set(ref _front, value); }
        public bool Side { get => _side; set => Set(ref _side, value); }
        public bool Back { get => _back; set => Set(ref _back, value); }
        public bool IncludePrecastConcreateToConreate { get => _includePrecastConcreateToConreate; set => Set(ref _includePrecastConcreateToConreate, value); }
    }
}
