using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class IntersectionUtils
    {
        /// <summary>
        /// The point where two lines cross; null when they don't. When they overlap, the end of the
        /// overlap nearest to nearTo (or the first end) is taken.
        /// </summary>
        public static XYZ GetCurvesIntersectionPoint(Curve c1, Curve c2, XYZ nearTo)
        {
            if (!(c1 is Line l1) || !(c2 is Line l2))
                return null;
            SetComparisonResult r = l1.Intersect(l2, out IntersectionResultArray results);
            if (r == SetComparisonResult.Overlap && results != null && results.Count > 0)
                return results[0].XYZPoint;
            if (r == SetComparisonResult.Equal && l2.IsBound)
            {
                var ends = new[] { l2.GetEndPoint(0), l2.GetEndPoint(1) };
                return nearTo == null ? ends[0] : ends.OrderBy(p => p.DistanceTo(nearTo)).First();
            }
            return null;
        }

        public static XYZ GetIntersectPointFirst(Curve c1, Curve c2)
        {
            return GetCurvesIntersectionPoint(c1, c2, null);
        }

        /// <summary>True when every point of the first curve lies on the second.</summary>
        public static bool IsCurvesSubsetOrEqual(Curve part, Curve whole)
        {
            if (!part.IsBound)
                return false;
            return whole.Project(part.GetEndPoint(0))?.Distance < 1e-6 && whole.Project(part.GetEndPoint(1))?.Distance < 1e-6;
        }

        /// <summary>Where the line through p1 and p2 meets the plane; null when it runs parallel to it.</summary>
        public static XYZ LinePlaneIntersection(Plane plane, XYZ p1, XYZ p2)
        {
            XYZ dir = p2 - p1;
            double den = dir.DotProduct(plane.Normal);
            if (System.Math.Abs(den) < 1e-12)
                return null;
            return p1 + dir * ((plane.Origin - p1).DotProduct(plane.Normal) / den);
        }

        /// <summary>
        /// The points where the line crosses the faces of the element's solids, each with its face
        /// (appended to faces in the same order); transform is the transform of the last instance
        /// whose geometry was searched.
        /// </summary>
        public static List<XYZ> FindIntersectionsMethodEPP(Line line, Element element, ref List<Face> faces, ref Transform transform, Options options)
        {
            var points = new List<XYZ>();
            GeometryElement geometry = element.get_Geometry(options ?? new Options());
            if (geometry == null)
                return points;
            foreach (GeometryObject o in geometry)
            {
                Solid solid = o as Solid;
                if (o is GeometryInstance gi)
                {
                    transform = gi.Transform;
                    foreach (Solid s in gi.GetInstanceGeometry().OfType<Solid>())
                        AddIntersections(line, s, points, faces);
                }
                if (solid != null)
                    AddIntersections(line, solid, points, faces);
            }
            return points;
        }

        private static void AddIntersections(Line line, Solid solid, List<XYZ> points, List<Face> faces)
        {
            foreach (Face f in solid.Faces)
            {
                if (f.Intersect(line, out IntersectionResultArray results) == SetComparisonResult.Overlap)
                {
                    foreach (IntersectionResult r in results)
                    {
                        points.Add(r.XYZPoint);
                        faces?.Add(f);
                    }
                }
            }
        }
    }
}
