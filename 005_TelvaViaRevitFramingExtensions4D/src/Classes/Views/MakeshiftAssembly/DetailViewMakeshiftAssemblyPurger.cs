using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Removes detail views: views made for a detail of an assembly, which name their host
    /// assembly in the "Detail View Host" parameter.
    /// </summary>
    public class DetailViewMakeshiftAssemblyPurger
    {
        public const string HostParameterName = "Detail View Host";

        private readonly Document _document;

        public DetailViewMakeshiftAssemblyPurger(Document document)
        {
            _document = document;
        }

        public static bool IsDetailView(View view)
        {
            return !string.IsNullOrEmpty(view.LookupParameter(HostParameterName)?.AsString());
        }

        private List<View> DetailViews()
        {
            return new FilteredElementCollector(_document).OfClass(typeof(View)).Cast<View>().Where(IsDetailView).ToList();
        }

        /// <summary>Deletes the detail views whose host assembly is gone; Cancelled when there are none.</summary>
        public Result PurgeViewsWithNoHost()
        {
            return Delete(DetailViews().Where(v => !(_document.GetElement(v.LookupParameter(HostParameterName).AsString()) is AssemblyInstance)).ToList());
        }

        /// <summary>Deletes every detail view; Cancelled when there are none.</summary>
        public Result DeleteAllDetailViews()
        {
            return Delete(DetailViews());
        }

        private Result Delete(List<View> views)
        {
            if (views.Count == 0)
            {
                return Result.Cancelled;
            }
            _document.Delete(views.Select(v => v.Id).ToList());
            return Result.Succeeded;
        }
    }
}
