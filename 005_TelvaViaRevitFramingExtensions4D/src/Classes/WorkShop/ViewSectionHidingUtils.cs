/*
 * Collects the list's section views once, then in every view of the list that is not a sheet hides
 * all those sections except the view itself.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Assembly views do not show the section markers of the assembly's other views.</summary>
    public static class ViewSectionHidingUtils
    {
        public static void HideViewsInViews(List<View> views, AssemblyViewConfig config)
        {
            var sections = views.OfType<ViewSection>().ToList();
            foreach (var view in views.Where(v => !(v is ViewSheet)))
            {
                var others = sections.Where(s => s.Id != view.Id).Select(s => s.Id).ToList();
                // Skips the call when nothing is left, e.g. when the list's only section is the
                // view itself.
                if (others.Count > 0)
                    view.HideElements(others);
            }
        }
    }
}
