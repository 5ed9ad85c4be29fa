/*
 * Finds a point to offset a dimension line from, groups dimension records, and groups family
 * instances. The private routine picks an edge from a set of faces and returns its midpoint in
 * model coordinates, or a given default. DimensionsPair keeps top-or-left, bottom-or-right and
 * other dimension lists and can merge two pairs; Utils groups instances by family type id or into
 * one group.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using TelvaVia.GeometryAnalyzer;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    public static class PushPoint
    {
        /// <summary>
        /// Collects the faces' edges and asks EdgeUtilities.GetMostDistantEdge for one. It passes
        /// the edge direction, two cross vectors and an unbound line through the origin along
        /// findEdgeDirrection.
        /// </summary>
        private static XYZ GetPointToPushDimensionLineFrom(ViewSection view, Transform t, List<Face> allFaces
            , XYZ findEdgeDirrection, XYZ defaultValue, XYZ crossWith = null, XYZ crossWithZResult = null)
        {
            try
            {
                List<Edge> allEdges = FaceUtils.GetEdges(allFaces);
                if (allEdges != null)
                {
                    Line lineToIntersect = LineUtils.NewLineUnbound(XYZ.Zero, findEdgeDirrection);
                    XYZ edgeDir = findEdgeDirrection;
                    // Null or zero vectors get defaults before any transform is applied:
                    // crossWithZResult becomes the view direction and crossWith becomes world Z.
                    if (crossWithZResult == null || crossWithZResult.IsAlmostEqualTo(XYZ.Zero))
                    {
                        crossWithZResult = view.ViewDirection;
                    }
                    if (crossWith == null || crossWith.IsAlmostEqualTo(XYZ.Zero))
                    {
                        crossWith = XYZ.BasisZ;
                    }
                    // With a transform, the search runs in its local frame: directions and the
                    // line go through t.Inverse, and the midpoint is mapped back with t at the
                    // end.
                    if (t!=null)
                    {
                        edgeDir = t.Inverse.OfVector(edgeDir);
                        crossWithZResult = t.Inverse.OfVector(crossWithZResult);
                        crossWith = t.Inverse.OfVector(crossWith);
                        lineToIntersect = LineUtils.NewLineUnbound(t.Inverse.OfPoint(XYZ.Zero), t.Inverse.OfVector(findEdgeDirrection));
                    }
                    Edge nearestEdg = EdgeUtilities.GetMostDistantEdge
                        ( view.Document, allEdges, edgeDir, crossWithZResult,crossWith, lineToIntersect);
                    if (nearestEdg != null)
                    {
                        XYZ mid = CurveUtils.GetMiddlePointOfCurve(nearestEdg.AsCurve());
                        if (t != null)
                        {
                            mid = t.OfPoint(mid);
                        }
                        return mid;
                    }
                }
            }
            catch
            {

            }
            // Reached when there are no edges, no edge is found, or a step throws.
            return defaultValue;
        }
    }

    public class DimensionsPair
    {
        public List<DimensionInfo> Others { get; set; } = new List<DimensionInfo>();
        public List<DimensionInfo> BottomOrRightDimensions { get; set; } = new List<DimensionInfo>();
        public List<DimensionInfo> TopOrLeftDimensions { get; set; } = new List<DimensionInfo>();

        public DimensionsPair()
        {
        }

        /// <summary>
        /// Stores the given list references, so caller and pair share them; Others stays empty.
        /// </summary>
        public DimensionsPair(List<DimensionInfo> topOrLeftDimensions, List<DimensionInfo> bottomOrRightDimensions)
        {
            TopOrLeftDimensions = topOrLeftDimensions;
            BottomOrRightDimensions = bottomOrRightDimensions;
        }

        /// <summary>
        /// Concatenates each category, first before second.
        /// </summary>
        public DimensionsPair(DimensionsPair first, DimensionsPair second)
        {
            TopOrLeftDimensions.AddRange(first.TopOrLeftDimensions);
            TopOrLeftDimensions.AddRange(second.TopOrLeftDimensions);
            BottomOrRightDimensions.AddRange(first.BottomOrRightDimensions);
            BottomOrRightDimensions.AddRange(second.BottomOrRightDimensions);
            Others.AddRange(first.Others);
            Others.AddRange(second.Others);
        }
    }

    public class Utils
    {
        /// <summary>
        /// Example: instances a, b, c of types 101, 101, 205 give {101: [a, b], 205: [c]}; with
        /// groupByFamily false, {0: [a, b, c]}. Input order is kept within each list; if a step
        /// throws, the groups built so far are returned.
        /// </summary>
        public static Dictionary<int, List<FamilyInstance>> SortByFamily(List<FamilyInstance> castInElements, bool groupByFamily)
        {
            Dictionary<int, List<FamilyInstance>> dim = new Dictionary<int, List<FamilyInstance>>();
            try
            {
                foreach (FamilyInstance fi in castInElements)
                {
                    int key = fi.Symbol.Id.IntegerValue;
                    if (!groupByFamily)
                    {
                        key = 0;
                    }
                    if (dim.ContainsKey(key))
                    {
                        dim[key].Add(fi);
                    }
                    else
                    {
                        dim.Add(key,
                            new List<FamilyInstance>()
                            { fi});
                    }
                }
            }
            catch
            {

            }
            return dim;
        }
    }
}
