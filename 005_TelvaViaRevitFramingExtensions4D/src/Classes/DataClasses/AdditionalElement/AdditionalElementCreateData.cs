using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement
{
    /// <summary>The settings an add-on element is created from, its noggings among them.</summary>
    public class AdditionalElementCreateData
    {
        public NoggingSettings NoggingSettings { get; set; } = new NoggingSettings();
    }
}
