using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// The older settings of a frame's vertical studs: their type, turn and depth choice.
    /// </summary>
    public class VerticalStudsFrameInfo : CommonTypeInfoBase
    {
        public bool Rotate180 { get; set; }

        /// <summary>Stud depth is taken from the host's core layer.</summary>
        public bool UseCoreData { get; set; }
    }
}
