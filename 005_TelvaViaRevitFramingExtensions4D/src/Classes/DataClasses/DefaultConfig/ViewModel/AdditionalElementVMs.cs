using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>Why an editor form was opened.</summary>
    public enum FormShowReason
    {
        Create,
        Modify
    }

    /// <summary>The editor model of an add-on element of a frame; its noggings link back to it.</summary>
    public abstract class NoggingAdditionalElementVmBase
    {
        public FormShowReason showReason;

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

    /// <summary>The editor model of a horizontal add-on element.</summary>
    public class HorAdditionalElementVM : NoggingAdditionalElementVmBase
    {
        public HorAdditionalElementVM(AdditionalElementCreateData settings, TypesFilter typesFilter, bool enableFormulasForWoodElements, ConfigurationType configurationType, TotalFrame frame)
            : base(settings, typesFilter, enableFormulasForWoodElements, configurationType, frame)
        {
        }
    }

    /// <summary>The editor model of a vertical add-on element.</summary>
    public class VerAdditionalElementVM : NoggingAdditionalElementVmBase
    {
        public VerAdditionalElementVM(AdditionalElementCreateData settings, TypesFilter typesFilter, bool enableFormulasForWoodElements, ConfigurationType configurationType, TotalFrame frame)
            : base(settings, typesFilter, enableFormulasForWoodElements, configurationType, frame)
        {
        }
    }
}
