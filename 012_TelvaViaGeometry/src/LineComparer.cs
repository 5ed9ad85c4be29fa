/*
 * Lets Revit lines serve as keys in hashed collections, comparing them through
 * LineUtils.AreLinesEqual and hashing both end points' text.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y)
        {
            return LineUtils.AreLinesEqual(x, y);
        }

        public int GetHashCode(Line obj)
        {
            try
            {
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();

            }
            catch { }
            // Reached only when reading an end point throws, so the line object's own hash is used
            // instead.
            return obj.GetHashCode();
        }
    }
}
