using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    public class FrameLayerInfo
    {
        /// <summary>Index of the host layer the frame is built in.</summary>
        public int MainLayer { get; set; }

        /// <summary>What the layer's configuration builds (studs, logs, siding, battens).</summary>
        public ConfigurationType ConfigurationType { get; set; }
    }
}
