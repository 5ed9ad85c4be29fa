using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Removes detail views: views made for a detail of an assembly, which keep the UniqueId of
    /// their host assembly in extensible storage (the "DetailViewHost" field).
    /// </summary>
    public class DetailViewMakeshiftAssemblyPurger
    {
        public const string HostFieldName = "DetailViewHost";

        private readonly Document _document;

        public DetailViewMakeshiftAssemblyPurger(Document document)
        {
            _document = document;
        }

        public static string GetHost(View view)
        {
            return AssemblyPersistance.Get<string>(view, HostFieldName);
        }

        public static bool IsDetailView(View view)
        {
            return !string.IsNullOrEmpty(GetHost(view));
        }

        private List<View> DetailViews()
        {
            return new FilteredElementCollector(_document).OfClass(typeof(View)).Cast<View>().Where(IsDetailView).ToList();
        }

        /// <summary>Deletes the detail views whose host assembly is gone; Cancelled when there are none.</summary>
        public Result PurgeViewsWithNoHost()
        {
            return Delete(DetailViews().Where(v => !(_document.GetElement(GetHost(v)) is AssemblyInstance)).ToList());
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
