/*
 * Filters elements against the ids of non-type elements collected in the view, cached once at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions
{
    /// <summary>
    /// Exclude elements not visible in the view
    /// </summary>
    public class ViewBoxFilter
    {
        private readonly List<ElementId> _visibleIds;

        public ViewBoxFilter(View v)
        {
            try
            {
                _visibleIds =
                    new FilteredElementCollector(v.Document, v.Id)
                        .WhereElementIsNotElementType()
                        .ToElementIds()
                        .ToList();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null element, or an id list left null by a failed collection, makes Allow return true.
        /// </summary>
        public bool Allow(Element element)
        {
            try
            {
                if (element != null)
                    return
                        _visibleIds.Contains(element.Id);
            }
            catch
            {
            }

            return true;
        }
    }
}
