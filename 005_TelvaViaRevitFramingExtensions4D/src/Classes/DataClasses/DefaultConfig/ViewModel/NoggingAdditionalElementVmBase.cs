/*
 * Holds what an add-on element's editor works from: its creation settings, the types filter, the
 * wood formula option, the configuration type and the frame it belongs to, each fixed once the
 * constructor has run.
 */
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>The editor model of an add-on element of a frame; its noggings link back to it.</summary>
    public abstract class NoggingAdditionalElementVmBase
    {
        /// <summary>
        /// The constructor does not set this, so it stays Create, the enum's zero value, until a
        /// caller assigns Modify.
        /// </summary>
        public FormShowReason showReason;

        /// <summary>
        /// Protected, so only the horizontal and vertical subclasses build it; each argument is
        /// stored as given, with no null checks.
        /// </summary>
        protected NoggingAdditionalElementVmBase(AdditionalElementCreateData settings, TypesFilter typesFilter, bool enableFormulasForWoodElements, ConfigurationType configurationType, TotalFrame frame)
        {
            Settings = settings;
            TypesFilter = typesFilter;
            EnableFormulasForWoodElements = enableFormulasForWoodElements;
            ConfigurationType = configurationType;
            Frame = frame;
        }

        public AdditionalElementCreateData Settings { get; }
        public TypesFilter TypesFilter { get; }
        public bool EnableFormulasForWoodElements { get; }
        public ConfigurationType ConfigurationType { get; }
        public TotalFrame Frame { get; }
    }
}
