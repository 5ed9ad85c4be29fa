/*
 * Shows or hides an assembly's gravity-point elements in each non-sheet view, following that
 * view's configuration item; the caller must have a transaction open.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.Extentions.GravityPoint;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly
{
    public static class FramingAssemblyUtils
    {
        /// <summary>The assembly's gravity point shows in the views whose item asks for it and is hidden in the others.</summary>
        public static void SetGravityPointVisibility(AssemblyInstance assembly, AssemblyViewConfig config, List<View> views)
        {
            // Candidates come from the member list and from elements that point back at the
            // assembly; Distinct drops those found both ways, and the null check drops ids that
            // resolve to nothing.
            var points = assembly.GetMemberIds().Select(assembly.Document.GetElement)
                .Concat(new FilteredElementCollector(assembly.Document).WhereElementIsNotElementType().Where(e => e.AssemblyInstanceId == assembly.Id))
                .Where(e => e != null && e.IsElementPelreLiaGravityPoint()).Select(e => e.Id).Distinct().ToList();
            if (points.Count == 0)
                return;
            foreach (var view in views.Where(v => !(v is ViewSheet)))
            {
                // Only an explicit true unhides; a view with no item, or with false, gets the
                // points hidden.
                if (config.GetViewParameters(view)?.GravityPointIsVisible == true)
                    view.UnhideElements(points);
                else
                    view.HideElements(points);
            }
        }
    }
}
