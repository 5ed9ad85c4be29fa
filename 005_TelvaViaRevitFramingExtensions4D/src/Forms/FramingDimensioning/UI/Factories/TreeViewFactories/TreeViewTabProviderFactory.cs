using Autodesk.Revit.DB;
using Tallenex.Mui;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using TelvaVia.Revit.FramingExtensions4D.Classes.Interfaces;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.TreeViewFactories
{
    /// <summary>Names the tabs of a configuration tree.</summary>
    public static class TreeViewTabProviderFactory
    {
        /// <summary>
        /// The caption of a rule's tab for elements seen from one side, e.g. "Front view"; the
        /// localised text of "viewType" + the side when there is one.
        /// </summary>
        public static string GetName(IRuleTaggingMeasure rule, ElementViewType viewType)
        {
            return Localization.GetString("viewType" + viewType, viewType + " view");
        }
    }
}
