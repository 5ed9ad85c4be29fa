using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartTags;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions
{
    /// <summary>
    /// Dimensions the connections of an assembly in its drawing views and tags them: in each
    /// section view one chained dimension, along the view's right direction, runs through the
    /// connections in their order along it; then the configured smart tags are added.
    /// </summary>
    public static class ViewDimensionsUpdater
    {
        /// <summary>
        /// Works in the given transaction (started when it is not); without one, in a transaction
        /// of its own, unless the document is already being modified.
        /// </summary>
        public static void CreateViewDimensionsAndTagging(List<FamilyInstance> connections, List<Element> elements, DefaultWorkShopmanager manager,
            ISmartDimensionsAvailableParameterFilters availableParameters, List<View> views, Document doc, List<SmartAssembliesSettingsVM> dimensioningConfigs,
            UIApplication uiApp, SmartTagsConfigManager tagsManager, Transaction transaction, bool isUpdate = false)
        {
            Transaction own = transaction == null && !doc.IsModifiable ? new Transaction(doc, "Dimensions") : null;
            Transaction tr = transaction ?? own;
            if (tr != null && !tr.HasStarted())
            {
                tr.Start();
            }
            foreach (View view in views.OfType<ViewSection>())
            {
                var ordered = connections.Where(c => Point(c) != null).OrderBy(c => Point(c).DotProduct(view.RightDirection)).ToList();
                if (ordered.Count < 2)
                {
                    continue;
                }
                XYZ first = Point(ordered[0]);
                XYZ last = Point(ordered[ordered.Count - 1]);
                double length = (last - first).DotProduct(view.RightDirection);
                if (length < 1e-6)
                {
                    continue;
                }
                Line line = Line.CreateBound(first, first + view.RightDirection * length);
                doc.Create.NewDimension(view, line, new ReferenceArray(ordered.Select(c => new Reference(c))));
            }
            if (tagsManager != null && manager?.AssemblyViewsConfig is IViewConfig viewConfig)
            {
                tagsManager.AddSmartTagsFromViewConfig(views, viewConfig, tr, doc, uiApp, connections.Cast<Element>().ToList(), elements);
            }
            own?.Commit();
        }

        private static XYZ Point(Element element)
        {
            return element.Location is LocationPoint lp ? lp.Point : (element.Location as LocationCurve)?.Curve.Evaluate(0.5, true);
        }
    }
}
