/*
 * Orders dimension reference candidates by depth along a direction, so that candidates at nearly
 * the same depth collapse into one entry. Sort projects each candidate onto a line through a start
 * point and measures the distance from that projection to a test point. It groups candidates whose
 * distances fall within GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA of an existing group key, and gives
 * candidates that have only a reference synthetic keys counting down from 99998. It then walks the
 * groups in ascending key order, starting from the priority faces. From each group it adds at most
 * the first member, and only if that member shares no reference with a priority face (checked by
 * IsIn) and does not coincide with an entry already chosen.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Geometry;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// Holds the candidate list given at construction; every Sort call reads it without changing it
    /// and builds fresh groups each time.
    /// </summary>
    public class FaceSortComaparer
    {
        /// <summary>
        /// This is the same list instance the caller passed in, not a copy, so later changes by the
        /// caller show up in the next Sort.
        /// </summary>
        private readonly List<FaceAndReference> _allFaces;
        public FaceSortComaparer(List<FaceAndReference> faces)
        {
            _allFaces = faces;
        }
        public List<FaceAndReference> Sort(Document doc, XYZ direction, List<FaceAndReference> priorityFaces)
        {
            // The test point lies 10000 units along direction from the origin, so a smaller
            // distance means the candidate projects farther along direction: with direction
            // (1,0,0), origins at x=5 and x=2 give 9995 and 9998, and x=5 sorts first.
            XYZ tstP = XYZ.Zero + direction * 10000;
            return Sort(doc, direction, priorityFaces, tstP, XYZ.Zero, out _);
        }
        /// <summary>
        /// Returns an empty list when priorityFaces is null, though sortDictionary is still filled;
        /// otherwise the result begins with the priority faces themselves, in their given order.
        /// </summary>
        public List<FaceAndReference> Sort(Document doc, XYZ direction, List<FaceAndReference> priorityFaces, XYZ tstP, XYZ zero, out Dictionary<double, List<FaceAndReference>> sortDictionary)
        {
            var result = new List<FaceAndReference>();
            sortDictionary = new Dictionary<double, List<FaceAndReference>>();
            // Every candidate is projected onto this line, which runs through zero along
            // direction, before its distance to tstP is measured.
            var tstLine = LineUtils.NewLineUnbound(zero, direction);
            // Counter for candidates with nothing measurable; it is decremented before each use,
            // so the first gets 99998, the next 99997, and so on. With the default test point,
            // real distances are near 10000, so these keys sort after them.
            double virtualMinus = 99999;

            foreach (var face in _allFaces)
            {
                if (face.Face != null)
                {
                    // Faces are measured by their origin; unlike the other branches this one has
                    // no try block, so an exception here leaves Sort.
                    var distToEdgePP = ProjectionUtils.GetPointProjected(tstLine, face.GetOrigin())
                              .DistanceTo(tstP);

                    // Matches a key within DEPTH_DELTA of this distance. A key is the distance of
                    // its group's first member, so a group spans at most DEPTH_DELTA either side
                    // of that first value and cannot drift as members are added.
                    Func<double, bool> inRange = x =>
                                        x - GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA <= distToEdgePP &&
                                        distToEdgePP <= x + GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA;
                    // FirstOrDefault yields 0 when no key matches, which is why the range check is
                    // repeated: if 0 itself lies within DEPTH_DELTA the candidate is filed under
                    // key 0, otherwise it starts a group keyed by its own distance.
                    var resultDouble = sortDictionary.Keys.FirstOrDefault(inRange);
                    if (!inRange(resultDouble))
                    {
                        resultDouble = distToEdgePP;
                    }

                    if (sortDictionary.ContainsKey(resultDouble))
                        sortDictionary[resultDouble].Add(face);
                    else
                        sortDictionary.Add(resultDouble, new List<FaceAndReference>() { face });
                }
                else
                if (face.Reference != null && face.C != null)
                {
                    // Curve-based candidates are measured by the midpoint of their curve in model
                    // space, which needs the document; any exception skips the candidate entirely.
                    try
                    {
                        var distToEdgeCurve = ProjectionUtils
                            .GetPointProjected(tstLine, face.C.GetLineInModelSpace(doc).GetMiddlePointOfCurve())
                            .DistanceTo(tstP);

                        Func<double, bool> inRange = x =>
                                            x - GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA <= distToEdgeCurve &&
                                            distToEdgeCurve <= x + GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA;
                        var resultDouble = sortDictionary.Keys.FirstOrDefault(inRange);
                        if (!inRange(resultDouble))
                        {
                            resultDouble = distToEdgeCurve;
                        }

                        if (sortDictionary.ContainsKey(resultDouble))
                            sortDictionary[resultDouble].Add(face);
                        else
                            sortDictionary.Add(resultDouble, new List<FaceAndReference>() { face });
                    }
                    catch
                    {
                        continue;
                    }
                }
                else
                if (face.Point != null)
                {
                    try
                    {
                        // Point candidates are measured by the point directly; an exception skips
                        // the candidate.
                        var distToEdgePoint = ProjectionUtils.GetPointProjected(tstLine, face.Point)
                            .DistanceTo(tstP);

                        Func<double, bool> inRange = x =>
                                        x - GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA <= distToEdgePoint &&
                                        distToEdgePoint <= x + GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA;
                        var resultDouble = sortDictionary.Keys.FirstOrDefault(inRange);
                        if (!inRange(resultDouble))
                        {
                            resultDouble = distToEdgePoint;
                        }

                        if (sortDictionary.ContainsKey(resultDouble))
                            sortDictionary[resultDouble].Add(face);
                        else
                            sortDictionary.Add(resultDouble, new List<FaceAndReference>() { face });
                    }
                    catch
                    {
                        continue;
                    }
                }
                else if (face.Reference != null)
                {
                    // Set only when an edge point was grouped; otherwise the candidate falls back
                    // to a synthetic key below, including when the edge lookup throws.
                    bool solided = false;
                    // Edge points are used only while this global flag is on.
                    if (ElementBoundingPlanes.IS_CUTTING_SOLIDS)
                    {
                        try
                        {
                            if (face.Edge != null)
                                if (face.Edge.Point != null)
                                {
                                    var distToEdgePoint = ProjectionUtils.GetPointProjected(tstLine, face.Edge.Point)
                                        .DistanceTo(tstP);

                                    Func<double, bool> inRange = x =>
                                                    x - GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA <= distToEdgePoint &&
                                                    distToEdgePoint <= x + GLOBAL_DIMENSION_SETTINGS.DEPTH_DELTA;
                                    var resultDouble = sortDictionary.Keys.FirstOrDefault(inRange);
                                    if (!inRange(resultDouble))
                                    {
                                        resultDouble = distToEdgePoint;
                                    }

                                    if (sortDictionary.ContainsKey(resultDouble))
                                        sortDictionary[resultDouble].Add(face);
                                    else
                                        sortDictionary.Add(resultDouble, new List<FaceAndReference>() { face });
                                    solided = true;
                                }
                        }
                        catch 
                        { 
                        }
                    }

                    if (!solided)
                    {
                        // Each reference-only candidate gets its own distinct key and keeps its
                        // place relative to the others.
                        virtualMinus--;
                        if (sortDictionary.ContainsKey(virtualMinus))
                            sortDictionary[virtualMinus].Add(face);
                        else
                            sortDictionary.Add(virtualMinus, new List<FaceAndReference>() { face });
                    }

                }
            }

            if (priorityFaces != null)
            {
                result.AddRange(priorityFaces);
                // Groups are visited from the smallest key upward, and only a group's first member
                // is ever considered, so the other members are dropped.
                foreach (var kvp in sortDictionary.OrderBy(x => x.Key).ToList())
                {
                    // Both branches below apply identical checks, so a group's size does not
                    // change which candidate is picked.
                    if (kvp.Value.Count > 1)
                    {
                        // Proceed only when no member of the group shares a Reference with a
                        // priority face and the first member is not already in the result.
                        if (IsIn(priorityFaces, kvp) && !result.Any(x => x == kvp.Value.First()))
                        {
                            // A candidate without a Face cannot be tested against planes, so it is
                            // compared with the priority faces by its projected position on the
                            // line instead.
                            if (kvp.Value.First().Face == null)
                            {
                                FaceAndReference firstFace = kvp.Value.First();
                                if (firstFace.Point != null)
                                {
                                    // Only when every priority face has a Face (also true for an
                                    // empty list): the point is skipped if some priority face
                                    // origin projects to the same spot on the line, and added
                                    // otherwise.
                                    if (priorityFaces.All(x => x.Face != null))
                                    {
                                        var proj = ProjectionUtils.GetPointProjected(tstLine, firstFace.Point);
                                        if (priorityFaces.Any(x => ProjectionUtils.GetPointProjected(tstLine, x.GetOrigin()).IsAlmostEqualTo(proj)))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            result.Add(firstFace);
                                            continue;
                                        }
                                    }
                                }
                                // Any other face-less candidate is added without further checks.
                                result.Add(firstFace);
                            }
                            else
                            if (!result.Any(x => x.Face != null && ProjectionUtils.PointProjectionOnPlane(x.GetNormal(), x.GetOrigin(), kvp.Value.First().GetOrigin()).IsAlmostEqualTo(kvp.Value.First().GetOrigin())))
                            {
                                // Reached only when no face already in the result has a plane
                                // containing this origin, that is, a plane onto which the origin
                                // projects to itself.
                                result.Add(kvp.Value.First());
                            }
                        }
                    }
                    else
                    if (IsIn(priorityFaces, kvp) && !result.Any(x => x == kvp.Value.First()))
                    {
                        if (kvp.Value.First().Face == null)
                        {
                            FaceAndReference firstFace = kvp.Value.First();
                            if (firstFace.Point != null)
                            {
                                if (priorityFaces.All(x => x.Face != null))
                                {
                                    var proj = ProjectionUtils.GetPointProjected(tstLine, firstFace.Point);
                                    if (priorityFaces.Any(x => ProjectionUtils.GetPointProjected(tstLine, x.GetOrigin()).IsAlmostEqualTo(proj)))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        result.Add(firstFace);
                                        continue;
                                    }
                                }
                            }
                                
                            result.Add(firstFace);
                        }
                        else
                        if (!result.Any(x => x.Face != null && ProjectionUtils.PointProjectionOnPlane(x.GetNormal(), x.GetOrigin(), kvp.Value.First().GetOrigin()).IsAlmostEqualTo(kvp.Value.First().GetOrigin())))
                        {
                            result.Add(kvp.Value.First());
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true when no member of the group has the same Reference (compared with ==) as
        /// any priority face, and false on the first match; an empty priority list gives true.
        /// </summary>
        private static bool IsIn(List<FaceAndReference> priorityFaces, KeyValuePair<double, List<FaceAndReference>> kvp)
        {
            bool result = true;
            foreach (var pri in priorityFaces)
            {
                if (kvp.Value.Find(x => x.Reference == pri.Reference) != null)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
