/*
 * Sorts lines by passing each line's middle point (halfway along a bound line, the origin of an
 * unbound one) to a point comparer built on the given direction.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    /// <summary>Orders lines by how far along a direction their middles lie.</summary>
    public class LineByDirectionComparer : IComparer<Line>
    {
        private readonly XYZ_ByDirectionComparer _byDirection;

        public LineByDirectionComparer(XYZ direction, Document doc)
        {
            _byDirection = new XYZ_ByDirectionComparer(direction);
        }

        public int Compare(Line a, Line b)
        {
            // A reversed copy of a bound line has the same middle, so reversing a line does not
            // change its order.
            return _byDirection.Compare(a.GetMiddlePointOfCurve(), b.GetMiddlePointOfCurve());
        }
    }
}
