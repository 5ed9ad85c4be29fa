/*
 * Marks an add-on element as horizontal by its type alone, so a nogging block row can hold it in
 * its own HorizontalAdditionalElement property apart from a vertical one.
 */
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>The editor model of a horizontal add-on element.</summary>
    public class HorAdditionalElementVM : NoggingAdditionalElementVmBase
    {
        /// <summary>
        /// Passes all five arguments unchanged to the base constructor and adds no state of its
        /// own.
        /// </summary>
        public HorAdditionalElementVM(AdditionalElementCreateData settings, TypesFilter typesFilter, bool enableFormulasForWoodElements, ConfigurationType configurationType, TotalFrame frame)
            : base(settings, typesFilter, enableFormulasForWoodElements, configurationType, frame)
        {
        }
    }
}
