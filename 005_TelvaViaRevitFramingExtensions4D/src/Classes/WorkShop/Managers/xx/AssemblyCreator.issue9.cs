using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    public partial class AssemblyCreator
    {
        /// <summary>Parameter group of a view that holds its extents (crop and far clip), copied from the configuration's template views.</summary>
        public static readonly string[] ExtentsParameters = { "Crop View", "Crop Region Visible", "Far Clip Offset" };

        /// <summary>The document's section view type (for views not tied to an assembly); invalid when it has none.</summary>
        public static ElementId SectionViewFamilyTypeId(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .FirstOrDefault(t => t.ViewFamily == ViewFamily.Section)?.Id ?? ElementId.InvalidElementId;
        }

        /// <summary>No assembly is made (or updated) of nothing: true when there are no members.</summary>
        public static bool IsAssemblyCreationionDisabled(List<Element> members)
        {
            return members == null || members.Count == 0;
        }

        /// <summary>
        /// Copies the extents parameters of the configuration's template view (the view of the
        /// document named as the view's configuration item, when there is one) to each view.
        /// </summary>
        public static void CopyExtentsParameterGroupFromTemplate(List<View> views, DefaultWorkShopmanager conf, Document doc)
        {
            foreach (var view in views)
            {
                var item = conf.AssemblyViewsConfig.GetViewParameters(view);
                var template = item == null ? null : new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().FirstOrDefault(v => v.IsTemplate && v.Name == item.ViewTemplateName);
                if (template == null)
                    continue;
                foreach (var name in ExtentsParameters)
                {
                    var from = template.LookupParameter(name);
                    var to = view.LookupParameter(name);
                    if (from == null || to == null || to.IsReadOnly)
                        continue;
                    if (from.StorageType == StorageType.Double) to.Set(from.AsDouble());
                    else if (from.StorageType == StorageType.Integer) to.Set(from.AsInteger());
                    else to.Set(from.AsString());
                }
            }
        }
    }
}
