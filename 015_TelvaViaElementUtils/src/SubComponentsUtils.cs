using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class SubComponentsUtils
    {
        /// <summary>
        /// The nested family instances at the bottom of each element's nesting (an element
        /// without nested instances is its own lowest level).
        /// </summary>
        public static List<Element> GetAllLowestLevelSubcomonents(List<Element> elements)
        {
            var result = new List<Element>();
            foreach (var e in elements)
            {
                var subs = (e as FamilyInstance)?.GetSubComponentIds().Select(e.Document.GetElement).Where(x => x != null).ToList();
                if (subs == null || subs.Count == 0)
                    result.Add(e);
                else
                    result.AddRange(GetAllLowestLevelSubcomonents(subs));
            }
            return result;
        }
    }
}
