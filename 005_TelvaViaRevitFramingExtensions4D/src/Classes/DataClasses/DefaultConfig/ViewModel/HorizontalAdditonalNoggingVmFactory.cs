/*
 * Builds the view model for the nogging block of a horizontal additional element from its create
 * data and the frame. It first wraps the settings in a horizontal additional element view model,
 * then hands that model to the new NoggingBlockVm as its owner, so the block view model belongs to
 * that horizontal element.
 */
using TelvaVia.CommonControls.Filtering.Implementations.Persistance;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.AdditionalElement;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Blocking;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using TelvaVia.Revit.FramingExtensions4D.Classes.Elements.ElementExtentions;
using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    public static class HorizontalAdditonalNoggingVmFactory
    {
        public static NoggingBlockVm CreateStandard(
          AdditionalElementCreateData settings,
          TotalFrame frame,
          TypesFilter typesFilter,
          bool extendEndsEnabled,
          Document doc,
          FormShowReason formShowReason,
          Prism.Events.IEventAggregator eventAggregator)
        {
            // The formulas flag comes from the frame's tool settings and the configuration type
            // from the frame; showReason is set by the initializer, after the constructor has run.
            HorAdditionalElementVM parent = new HorAdditionalElementVM(settings, typesFilter, frame.CommonWallFrameInfo.ToolsSettings.EnableFormulasForWoodElements, frame.GetConfigurationType(), frame)
            {
                showReason = formShowReason
            };
            NoggingBlock block = settings.NoggingSettings.Block;
            // These values are fixed and do not come from the settings: 16-inch on-centre studs,
            // not a bottom nogging, and the Block type.
            StudType middleStudsFraming = StudType.OC16;
            ConfigurationType configType = frame.GetConfigurationType();
            bool isBottomNogging = false;
            TypeOfNogging noggingType = TypeOfNogging.Block;
            // Only the horizontal owner is passed; the vertical and base owners are null.
            return new NoggingBlockVm(settings: block, extendEndsEnabled: extendEndsEnabled, middleStudsFraming: middleStudsFraming, configType: configType, isBottomNogging: isBottomNogging, filterTypes: typesFilter, doc: doc, noggingType: noggingType, eventAggregator: eventAggregator, verticalAdditionalElement: null, horizontalAdditionalElement: parent, noggingAdditionalElementVmBase: null);
        }
    }
}
