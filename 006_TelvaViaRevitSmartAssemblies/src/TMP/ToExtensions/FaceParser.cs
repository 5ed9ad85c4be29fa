/*
 * Finds closed loops of faces around cuts in a Revit element and classifies each loop.
 * IsFaceInClosedInnerLoop keeps the faces whose normals lie in a given plane. It walks
 * face-to-face adjacency with the recursive ProceedSearchInLoop until a chain closes, keeps only
 * the loops that IsInnerLoop accepts, and asks GetCutType for the cut kind, label position and
 * bounding side faces. GetCutType picks a point inside the loop, either from one face or from
 * GetCenterPointOfClosedLoop, then casts long rays both ways along a direction; whether they hit
 * the element's geometry, or a given face list through FindIntersectionsMethodEPP, decides between
 * Opening and Hole. Each method swallows exceptions and returns what it has built so far or a
 * fixed fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Geometry;
using TelvaVia.ElementUtils;
using TelvaVia.WorkshopDrawings;
using TelvaVia.Geometry.Comparers;
using TextNote = TelvaVia.WorkshopDrawings.TextNote;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;

namespace TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions
{
    /// <summary>
    /// Main class for Faces Parsing generation.
    /// </summary>
    public class FaceParser
    {
        /// <summary>
        /// Groups the candidate faces into closed loops and returns one ClosedFaceLoop per loop
        /// that IsInnerLoop accepts. Loops that close but fail the inner test are dropped, and
        /// their faces are still consumed. An exception anywhere ends the search and returns the
        /// loops collected up to that point. The caller's list is not modified, because the first
        /// filter builds a new list.
        /// </summary>
        public static List<ClosedFaceLoop> IsFaceInClosedInnerLoop(Element element, List<FaceAndReference> allFaces, Plane planePerpendicularToFacesToSearchFor, Transform mainElementTransform, Options geometryOptions)
        {
            // Accumulates the accepted loops; it is also what an exception returns.
            var cfList = new List<ClosedFaceLoop>();
            try
            {
                Document doc = element.Document;

                // Keeps only faces whose normal is unchanged by projection onto the plane, that
                // is, faces whose normal is perpendicular to the plane's normal, such as the side
                // walls of a hole drilled along that normal.
                allFaces = allFaces.FindAll(x => VectorUtils.GetVectorOnPlane(x.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.GetNormal()));
                // Both names refer to the same list, so every face removed from facesToProcess
                // also stops counting as a member of allFaces in the neighbour filters below and
                // inside ProceedSearchInLoop.
                var facesToProcess = allFaces;
                // Each pass consumes at least the face at index 0, either as part of a found loop
                // or on its own, so the loop shrinks the list toward empty.
                while (facesToProcess.Count > 0)
                {
                    // Neighbours of the seed face are narrowed to faces still awaiting processing
                    // whose normals also lie in the plane. A face with no such neighbour cannot
                    // start a loop.
                    var joinedFaceInfosAll = FacesUtilities.GetAllJoinedFaces(facesToProcess[0], doc);
                    var joinedFaceInfos = joinedFaceInfosAll.FindAll(x => allFaces.Any(y => y.IsEqualTo(x.JoinedFace, doc)));
                    joinedFaceInfos = joinedFaceInfos.FindAll(x => VectorUtils.GetVectorOnPlane(x.JoinedFace.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.JoinedFace.GetNormal()));
                    
                    if (joinedFaceInfos.Count > 0)
                    {
                        List<FaceAndReference> currentFacesInLoop = new List<FaceAndReference>();
                        FaceAndReference loopStartFace = joinedFaceInfos[0].JoinedFace;
                        // The seed face goes into the loop first, so ProceedSearchInLoop treats it
                        // as already visited and can detect the chain returning to it.
                        currentFacesInLoop.Add(facesToProcess[0]);
                        // Passes facesToProcess as the candidate set, so faces already used by
                        // earlier loops cannot be reused.
                        if (ProceedSearchInLoop(facesToProcess, facesToProcess[0], planePerpendicularToFacesToSearchFor, loopStartFace, currentFacesInLoop, doc))
                        {
                            // All faces of a closed loop are consumed together, whether or not the
                            // loop turns out to be inner.
                            facesToProcess.RemoveAll(x => currentFacesInLoop.Any(y => y.IsEqualTo(x, doc)));

                            // Rejects loops whose face normals point out of the element, such as
                            // an outer boundary, keeping only loops whose normals run back into
                            // material.
                            bool IsInsideSide = IsInnerLoop(element, currentFacesInLoop, mainElementTransform, geometryOptions);
                            
                            if (IsInsideSide)
                            {
                                TextNote.PositionType position = TextNote.PositionType.CENTER;
                                List<FaceAndReference> sideFaces = new List<FaceAndReference>();
                                // The centre plane is handed to GetCutType. With the default
                                // calulateCenterFromSingleFace it is not used, because eaCenter is
                                // null.
                                var planeCrossingFacesInCenter = ElementCutsParser.GetCenterPlaneOfFaces(currentFacesInLoop, planePerpendicularToFacesToSearchFor.Normal); 
                                // Element-geometry overload: rays from the loop centre are tested
                                // against the whole element, which fills position and sideFaces.
                                TypeOfCut typeOfCut = GetCutType(element, currentFacesInLoop, planePerpendicularToFacesToSearchFor, mainElementTransform, geometryOptions, out position, out sideFaces, planeCrossingFacesInCenter);
                                cfList.Add(new ClosedFaceLoop(currentFacesInLoop, IsInsideSide, mainElementTransform, typeOfCut, position, sideFaces));
                            }
                        }
                        else
                        {
                            // The loop search failed from this seed, so only the seed is discarded
                            // and the next face is tried as a new seed.
                            facesToProcess.RemoveAll(x => x.IsEqualTo(facesToProcess[0], doc));
                        }
                    }
                    else
                    {
                        // A face without qualifying neighbours is discarded on its own.
                        facesToProcess.RemoveAll(x => x.IsEqualTo(facesToProcess[0], doc));
                    }
                }
            }
            catch { }


            // Loops are returned in the order their seed faces appeared in the filtered list.
            return cfList;
        }
        /// <summary>
        /// Classifies a face loop by casting two bound lines from a point inside the loop, one
        /// along the direction and one against it, and intersecting them with the element's
        /// geometry. No hit on either side gives Opening. Otherwise the result is Hole, labelled
        /// TOP when only the positive ray misses, BOTTOM when only the negative ray misses, and
        /// CENTER when both hit. The first planar face hit on each side, in comparer order, is
        /// returned in sideFaces. On a null centre or an exception the result is INVALID, CENTER
        /// and an empty list.
        /// </summary>
        public static TypeOfCut GetCutType(Element element, List<FaceAndReference> currentFacesInLoop, Plane planePerpendicularToFacesToSearchFor, Transform mainElementTransform, Options geometryOptions, out TextNote.PositionType position, out List<FaceAndReference> sideFaces, Plane planeCrossingCutFacesInCenter, XYZ explicitDirection = null, bool calulateCenterFromSingleFace = true, XYZ eaCenter = null,bool useplane = false)
        {
            sideFaces = new List<FaceAndReference>();
            TypeOfCut typeOfCut = TypeOfCut.INVALID;
            position = TextNote.PositionType.CENTER;

            try
            {
                XYZ loopCenter = null;
               
                // Default path. With no eaCenter, the point is taken from a single face of the
                // loop rather than from the intersections of all the loop's faces.
                if (calulateCenterFromSingleFace)
                {
                    if (eaCenter == null)
                    {
                        FaceAndReference lastFaceSingleLoopOnly = null;
                        try
                        {
                            // Prefers the last face that has exactly one edge loop, meaning a face
                            // with no inner holes, and falls back to the last face in the loop.
                            lastFaceSingleLoopOnly = currentFacesInLoop.FindLast(x => x.Face.EdgeLoops.Size == 1);
                        }
                        catch { }
                        if (lastFaceSingleLoopOnly == null)
                        {
                            lastFaceSingleLoopOnly = currentFacesInLoop.Last();
                        }
                        // Starts from the face centre and nudges it 0.02 along the face normal so
                        // the ray start is off the face itself and cannot intersect it at its
                        // origin.
                        loopCenter = lastFaceSingleLoopOnly.Face.GetFaceCenter(null) + lastFaceSingleLoopOnly.GetNormal() * 0.02;
                    }
                    else
                    {
                        // An explicit centre is projected onto the centre plane only when useplane
                        // is set. Either way it is shifted 0.005 along the last face's normal.
                        if(planeCrossingCutFacesInCenter != null && useplane)
                        {
                            loopCenter = ProjectionUtils.PointProjectionOnPlane(planeCrossingCutFacesInCenter, eaCenter) + currentFacesInLoop.Last().GetNormal() * 0.005;
                        }
                        else
                        {
                            // Uses the untransformed normal, because eaCenter is expected in the
                            // same local space before mainElementTransform is applied below.
                            loopCenter = eaCenter + currentFacesInLoop.Last().GetNormalNotTransformed() * 0.005;
                        }
                    }
                }
                else
                {
                    // Multi-face centre built from the intersections of neighbouring face planes.
                    // It can return null, which skips classification entirely.
                    loopCenter = GetCenterPointOfClosedLoop(currentFacesInLoop, planeCrossingCutFacesInCenter, element.Document);
                }
                if (loopCenter != null)
                {
                    // Rays run along the search plane's normal unless the caller supplies
                    // explicitDirection.
                    XYZ perpendicularDir = planePerpendicularToFacesToSearchFor.Normal;
                    if (explicitDirection != null)
                    {
                        perpendicularDir = explicitDirection;
                    }
                    XYZ centerLoopTransformed = loopCenter;
                    // The centre is computed in the faces' local space and moved into the element
                    // geometry's space before the rays are cast.
                    if (mainElementTransform != null)
                    {
                        centerLoopTransformed = mainElementTransform.OfPoint(centerLoopTransformed);
                    }
                    List<Autodesk.Revit.DB.Face> Asfacesintersected = new List<Autodesk.Revit.DB.Face>();
                    List<Autodesk.Revit.DB.Face> Bsfacesintersected = new List<Autodesk.Revit.DB.Face>();

                    // A length of 10000 model units makes each bound line reach past any realistic
                    // element extent. The two rays share the centre as their start point.
                    Line positive = LineUtils.NewLineBound(centerLoopTransformed, centerLoopTransformed + perpendicularDir * 10000);
                    Line negative = LineUtils.NewLineBound(centerLoopTransformed, centerLoopTransformed + perpendicularDir.Negate() * 10000);

                    Transform translf = null;
                    // Intersections are taken against the element itself, so any face of the
                    // element, not only the loop's faces, can block a ray.
                    var rr = IntersectionUtils.FindIntersectionsMethodEPP(positive, element, ref Asfacesintersected, ref translf, geometryOptions);
                    var rr2 = IntersectionUtils.FindIntersectionsMethodEPP(negative, element, ref Bsfacesintersected, ref translf, geometryOptions);
                    List<Tuple<XYZ, Autodesk.Revit.DB.Face>> ResultA = new List<Tuple<XYZ, Autodesk.Revit.DB.Face>>();
                    // Pairs each point with the face at the same index. If the two lists differ in
                    // length or rr is null, the exception stops pairing and keeps the pairs made
                    // so far.
                    try
                    {
                        for (int i = 0; i < rr.Count; i++)
                        {
                            ResultA.Add(new Tuple<XYZ, Autodesk.Revit.DB.Face>(rr[i], Asfacesintersected[i]));
                        }
                    }
                    catch { }
                    List<Tuple<XYZ, Autodesk.Revit.DB.Face>> ResultB = new List<Tuple<XYZ, Autodesk.Revit.DB.Face>>();
                    try
                    {

                        for (int i = 0; i < rr2.Count; i++)
                        {
                            ResultB.Add(new Tuple<XYZ, Autodesk.Revit.DB.Face>(rr2[i], Bsfacesintersected[i]));
                        }
                    }
                    catch { }
                    // Neither direction hits any material, so the cut passes through the element.
                    if ((rr == null || (rr != null && rr.Count == 0)) && (rr2 == null || (rr2 != null && rr2.Count == 0)))
                    {
                        typeOfCut = TypeOfCut.Opening;
                    }
                    else
                    {
                        typeOfCut = TypeOfCut.Hole;
                        // Only one side is open, so the label goes to that side: a miss in the
                        // positive direction gives TOP, a miss in the negative direction gives
                        // BOTTOM.
                        if (rr == null || (rr != null && rr.Count == 0))
                        {
                            position = TextNote.PositionType.TOP;
                        }
                        else if (rr2 == null || (rr2 != null && rr2.Count == 0))
                        {
                            position = TextNote.PositionType.BOTTOM;
                        }
                    }

                    #region parsing side faces

                    //in positive dir
                    try
                    {
                        // Orders the positive-side hits with PointAndElementComaparer for this
                        // direction, so the face found next is the first planar one in that order.
                        PointAndElementComaparer pae1comp = new PointAndElementComaparer(perpendicularDir, element.Document);
                        ResultA.Sort(pae1comp);

                        // Non-planar hits such as cylindrical faces are skipped, and only one face
                        // per side is kept.
                        Tuple<XYZ, Autodesk.Revit.DB.Face> planarResult = ResultA.Find(x => x.Item2 is Autodesk.Revit.DB.PlanarFace);
                        if (planarResult != null)
                        {
                            Autodesk.Revit.DB.Face f = planarResult.Item2;
                            if (f != null)
                            {
                                // The side face takes the transform of the loop's first face, so
                                // it shares that face's coordinate space.
                                sideFaces.Add(new FaceAndReference(f, currentFacesInLoop[0].T));
                            }
                        }
                    }
                    catch { }
                    //in negative dir
                    try
                    {
                        PointAndElementComaparer pae2comp = new PointAndElementComaparer(perpendicularDir.Negate(), element.Document);
                        ResultB.Sort(pae2comp);
                        Tuple<XYZ, Autodesk.Revit.DB.Face> planarResultb = ResultB.Find(x => x.Item2 is Autodesk.Revit.DB.PlanarFace);
                        if (planarResultb != null)
                        {
                            Autodesk.Revit.DB.Face f = planarResultb.Item2;
                            if (f != null)
                            {
                                sideFaces.Add(new FaceAndReference(f, currentFacesInLoop[0].T));
                            }
                        }
                    }
                    catch { }
                    #endregion
                }
            }
            catch { }
            return typeOfCut;
        }
        /// <summary>
        /// Same classification as the element overload, but the rays are tested only against the
        /// supplied face list through FindIntersectionsMethodEPP, with mainElementTransform applied
        /// to both the ray and the hits. Faces of the element that are not in allFaces cannot block
        /// a ray, so an Opening here may still be blocked by other element geometry. Uses doc
        /// instead of an element for face comparison and for the comparers.
        /// </summary>
        public static TypeOfCut GetCutType(Document doc,List<FaceAndReference> allFaces, List<FaceAndReference> currentFacesInLoop, Plane planePerpendicularToFacesToSearchFor, Transform mainElementTransform, Options geometryOptions, out TextNote.PositionType position, out List<FaceAndReference> sideFaces, Plane planeCrossingCutFacesInCenter, XYZ explicitDirection = null, bool calulateCenterFromSingleFace = true, XYZ eaCenter = null, bool useplane = false)
        {
            sideFaces = new List<FaceAndReference>();
            TypeOfCut typeOfCut = TypeOfCut.INVALID;
            position = TextNote.PositionType.CENTER;

            try
            {
                XYZ loopCenter = null;

                if (calulateCenterFromSingleFace)
                {
                    if (eaCenter == null)
                    {
                        FaceAndReference lastFaceSingleLoopOnly = null;
                        try
                        {
                            lastFaceSingleLoopOnly = currentFacesInLoop.FindLast(x => x.Face.EdgeLoops.Size == 1);
                        }
                        catch { }
                        if(lastFaceSingleLoopOnly == null)
                        {
                            lastFaceSingleLoopOnly = currentFacesInLoop.Last();
                        }
                        loopCenter = lastFaceSingleLoopOnly.Face.GetFaceCenter(null) + lastFaceSingleLoopOnly.GetNormal() * 0.02;
                    }
                    else
                    {
                        if (planeCrossingCutFacesInCenter != null && useplane)
                        {
                            loopCenter = ProjectionUtils.PointProjectionOnPlane(planeCrossingCutFacesInCenter, eaCenter) + currentFacesInLoop.Last().GetNormal() * 0.005;
                        }
                        else
                        {
                            loopCenter = eaCenter + currentFacesInLoop.Last().GetNormalNotTransformed() * 0.005;
                        }
                    }
                }
                else
                {
                    // Multi-face centre, as in the element overload.
                    loopCenter = GetCenterPointOfClosedLoop(currentFacesInLoop, planeCrossingCutFacesInCenter, doc);
                }
                if (loopCenter != null)
                {
                    XYZ perpendicularDir = planePerpendicularToFacesToSearchFor.Normal;
                    if (explicitDirection != null)
                    {
                        perpendicularDir = explicitDirection;
                    }
                    XYZ centerLoopTransformed = loopCenter;
                    if (mainElementTransform != null)
                    {
                        centerLoopTransformed = mainElementTransform.OfPoint(centerLoopTransformed);
                    }
                    List<Autodesk.Revit.DB.Face> Asfacesintersected = new List<Autodesk.Revit.DB.Face>();
                    List<Autodesk.Revit.DB.Face> Bsfacesintersected = new List<Autodesk.Revit.DB.Face>();

                    Line positive = LineUtils.NewLineBound(centerLoopTransformed, centerLoopTransformed + perpendicularDir * 10000);
                    Line negative = LineUtils.NewLineBound(centerLoopTransformed, centerLoopTransformed + perpendicularDir.Negate() * 10000);

                    // The transform is passed on so each face is intersected in its own local
                    // space and the hit points come back in transformed space.
                    var rr = FindIntersectionsMethodEPP(positive, allFaces, doc, ref Asfacesintersected, mainElementTransform);
                    var rr2 = FindIntersectionsMethodEPP(negative, allFaces, doc, ref Bsfacesintersected, mainElementTransform);
                    List<Tuple<XYZ, Autodesk.Revit.DB.Face>> ResultA = new List<Tuple<XYZ, Autodesk.Revit.DB.Face>>();
                    try
                    {
                        for (int i = 0; i < rr.Count; i++)
                        {
                            ResultA.Add(new Tuple<XYZ, Autodesk.Revit.DB.Face>(rr[i], Asfacesintersected[i]));
                        }
                    }
                    catch { }
                    List<Tuple<XYZ, Autodesk.Revit.DB.Face>> ResultB = new List<Tuple<XYZ, Autodesk.Revit.DB.Face>>();
                    try
                    {

                        for (int i = 0; i < rr2.Count; i++)
                        {
                            ResultB.Add(new Tuple<XYZ, Autodesk.Revit.DB.Face>(rr2[i], Bsfacesintersected[i]));
                        }
                    }
                    catch { }
                    if ((rr == null || (rr != null && rr.Count == 0)) && (rr2 == null || (rr2 != null && rr2.Count == 0)))
                    {
                        typeOfCut = TypeOfCut.Opening;
                    }
                    else
                    {
                        typeOfCut = TypeOfCut.Hole;
                        if (rr == null || (rr != null && rr.Count == 0))
                        {
                            position = TextNote.PositionType.TOP;
                        }
                        else if (rr2 == null || (rr2 != null && rr2.Count == 0))
                        {
                            position = TextNote.PositionType.BOTTOM;
                        }
                    }

                    #region parsing side faces

                    //in positive dir
                    try
                    {
                        // Sorts with the same PointAndElementComaparer ordering as the element
                        // overload, using doc directly.
                        PointAndElementComaparer pae1comp = new PointAndElementComaparer(perpendicularDir, doc);
                        ResultA.Sort(pae1comp);

                        Tuple<XYZ, Autodesk.Revit.DB.Face> planarResult = ResultA.Find(x => x.Item2 is Autodesk.Revit.DB.PlanarFace);
                        if (planarResult != null)
                        {
                            Autodesk.Revit.DB.Face f = planarResult.Item2;
                            if (f != null)
                            {
                                sideFaces.Add(new FaceAndReference(f, currentFacesInLoop[0].T));
                            }
                        }
                    }
                    catch { }
                    //in negative dir
                    try
                    {
                        PointAndElementComaparer pae2comp = new PointAndElementComaparer(perpendicularDir.Negate(), doc);
                        ResultB.Sort(pae2comp);
                        Tuple<XYZ, Autodesk.Revit.DB.Face> planarResultb = ResultB.Find(x => x.Item2 is Autodesk.Revit.DB.PlanarFace);
                        if (planarResultb != null)
                        {
                            Autodesk.Revit.DB.Face f = planarResultb.Item2;
                            if (f != null)
                            {
                                sideFaces.Add(new FaceAndReference(f, currentFacesInLoop[0].T));
                            }
                        }
                    }
                    catch { }
                    #endregion
                }
            }
            catch { }
            return typeOfCut;
        }
        /// <summary>
        /// Intersects a curve with each listed face and returns the hit points, while appending
        /// each hit face to oFaces at the matching position. oFaces is only appended to, so the
        /// caller must pass an empty list to keep the point and face indices aligned. Faces
        /// reporting anything other than Overlap contribute nothing. An exception stops the scan
        /// and returns the points gathered so far.
        /// </summary>
        public static List<XYZ> FindIntersectionsMethodEPP(Curve oCurve, List<FaceAndReference> allFaces, Document doc, ref List<Autodesk.Revit.DB.Face> oFaces, Transform t)
        {
            var interSectionPoints = new List<XYZ>();
            try
            {
                Curve CurveTransformed = oCurve;
                // The curve is moved into the faces' local space with the inverse transform,
                // because Face.Intersect works in the face's own coordinates.
                if (t != null)
                {
                    if (oCurve.IsBound)
                    {
                        // A bound curve is rebuilt as a straight line between its transformed end
                        // points, so a curved bound input becomes its chord.
                        CurveTransformed = LineUtils.NewLineBound(t.Inverse.OfPoint(CurveUtils.GetEndPoint(oCurve, 0)), t.Inverse.OfPoint(CurveUtils.GetEndPoint(oCurve, 1)));
                    }
                    else
                    {
                        // An unbound curve is assumed to be a Line. Any other unbound curve raises
                        // an exception in the cast, which ends the method with no points.
                        CurveTransformed = LineUtils.NewLineUnbound(t.Inverse.OfPoint(oCurve.Evaluate(0, false)), t.Inverse.OfVector((oCurve as Autodesk.Revit.DB.Line).Direction));
                    }

                }
                foreach (FaceAndReference faceref in allFaces)
                {
                    Autodesk.Revit.DB.Face f = faceref.Face;
                    IntersectionResultArray intresults = null;
                    // Face.Intersect reports a SetComparisonResult and fills intresults with the
                    // individual hits.
                    var result = f.Intersect(CurveTransformed, out intresults);
                    if (result == SetComparisonResult.Overlap)
                    {
                        var res = intresults.GetEnumerator();
                        while (res.MoveNext())
                        {
                            if (res.Current is IntersectionResult)
                            {
                                IntersectionResult ires = (IntersectionResult)res.Current;
                                if (ires.XYZPoint != null)
                                {
                                    XYZ currentPoint = ires.XYZPoint;
                                    // Hits are mapped back by t so the caller receives them in the
                                    // same space as the curve it passed in.
                                    interSectionPoints.Add(t != null ? t.OfPoint(currentPoint) : currentPoint);
                                    // Added only alongside a point, so a face hit twice appears
                                    // twice in oFaces.
                                    oFaces.Add(f);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return interSectionPoints;
        }

    
        /// <summary>
        /// Estimates a point inside a loop of faces. A plane is built through each face centre,
        /// each plane is intersected with in-plane lines of the next plane (the last face wraps to
        /// the first), and the resulting corner points are averaged. The points are optionally
        /// projected onto planeCrossingCutFacesInCenter first. Loops of exactly two or three faces
        /// with matching point counts are handled specially. Returns null when no point is found or
        /// on any exception, including an empty loop, where indexing the first plane fails.
        /// </summary>
        private static XYZ GetCenterPointOfClosedLoop(List<FaceAndReference> currentFacesInLoop, Plane planeCrossingCutFacesInCenter, Document doc)
        {
            XYZ resultPoint = null;
            List<FaceAndReference> revFaces = null;
            try
            {
                List<Tuple<Plane, bool>> planesToCrossTuple = new List<Tuple<Plane, bool>>();
                // revFaces stays null here, so every tuple is stored with true and only the planes
                // are read below.
                foreach (FaceAndReference fnr in currentFacesInLoop)
                {
                    // Plane through the face centre with the face normal, so the face's corners
                    // lie near where it meets the planes of its neighbours.
                    Plane curPlane = PlaneUtils.NewPlane(fnr.GetNormal(), fnr.Face.GetFaceCenter(null));
                    bool isfacein = true;
                    if (revFaces != null && revFaces.Count > 0)
                    {
                        if (!revFaces.Any(x => x.IsEqualTo(fnr, doc)))
                        {
                            isfacein = false;
                        }
                    }
                    planesToCrossTuple.Add(new Tuple<Plane, bool>(curPlane, isfacein));
                }

                List<XYZ> globalCenterPointsForLoopFaces = new List<XYZ>();
                // loopOriginPlane is read but not used further.
                var loopOriginPlane = planesToCrossTuple[0].Item1.Origin;
                // Pairs face i with face i+1, and the last face with face 0, closing the ring. For
                // four faces A, B, C, D the pairs are A-B, B-C, C-D and D-A.
                for (int i = 0; i < planesToCrossTuple.Count; i++)
                {
                    var firstplane = planesToCrossTuple[i].Item1;
                    var secondplane = planesToCrossTuple[0].Item1;
                    if (i != planesToCrossTuple.Count - 1)
                    {
                        secondplane = planesToCrossTuple[i + 1].Item1;
                    }

                    // Each line runs 10 units from the second plane's origin along its X and Y
                    // axes. Where the first plane crosses one of them gives a point on the edge
                    // the two faces share.
                    XYZ intershection1 = IntersectionUtils.LinePlaneIntersection(firstplane, secondplane.Origin, secondplane.Origin + secondplane.XVec * 10);
                    XYZ intershection2 = IntersectionUtils.LinePlaneIntersection(firstplane, secondplane.Origin, secondplane.Origin + secondplane.YVec * 10);
                    // Two parallel faces, such as the opposite walls of a slot, yield no crossing.
                    // The previous point is then projected onto the second plane so this pair
                    // still contributes a point, but only if an earlier pair produced one.
                    if (intershection1 == null && intershection2 == null && VectorUtils.IsVectorsEqualAnySide(firstplane.Normal, secondplane.Normal) && globalCenterPointsForLoopFaces.Count > 0)
                    {
                        globalCenterPointsForLoopFaces.Add(ProjectionUtils.PointProjectionOnPlane(secondplane, globalCenterPointsForLoopFaces.Last()));
                    }
                    // The X-axis crossing takes priority; the Y-axis crossing is used only when
                    // the X line misses the plane.
                    if (intershection1 != null)
                    {
                        globalCenterPointsForLoopFaces.Add(intershection1);
                    }
                    if (intershection2 != null && intershection1 == null)
                    {
                        globalCenterPointsForLoopFaces.Add(intershection2);
                    }
                }
                // A single face that produced no crossing falls back to its centre, offset 0.02
                // along its normal, the same offset GetCutType uses.
                if (currentFacesInLoop.Count == 1 && globalCenterPointsForLoopFaces.Count == 0)
                {
                    globalCenterPointsForLoopFaces.Add(currentFacesInLoop[0].Face.GetFaceCenter(null) + currentFacesInLoop[0].GetNormal() * 0.02);
                }
               
                // Flattening all points onto the centre plane keeps the average on the mid-plane
                // of the cut faces, rather than at whichever depth each crossing landed.
                if (planeCrossingCutFacesInCenter != null)
                {
                    List<XYZ> projectedCenters = new List<XYZ>();
                    foreach (XYZ point in globalCenterPointsForLoopFaces)
                    {
                        projectedCenters.Add(ProjectionUtils.PointProjectionOnPlane(planeCrossingCutFacesInCenter, point));
                    }
                    globalCenterPointsForLoopFaces = projectedCenters;
                }


                // Plain average of the points; for example, (0,0,0), (2,0,0), (2,2,0) and (0,2,0)
                // give (1,1,0).
                if (globalCenterPointsForLoopFaces.Count >= 1)
                {
                    XYZ sum = XYZ.Zero;
                    foreach (XYZ point in globalCenterPointsForLoopFaces)
                    {
                        sum += point;
                    }
                    sum /= globalCenterPointsForLoopFaces.Count;
                    // For three or two faces with as many points, the average is replaced by the
                    // midpoint of the first two points, pushed 0.1 along the first face's normal.
                    // For example, (0,0,0), (2,0,0) and normal (0,1,0) give (1,0.1,0).
                    if (currentFacesInLoop.Count == 3 && globalCenterPointsForLoopFaces.Count == 3)
                    {
                        sum = (globalCenterPointsForLoopFaces[0] + globalCenterPointsForLoopFaces[1]) / 2 + currentFacesInLoop[0].GetNormal() * 0.1;
                    }
                    if (currentFacesInLoop.Count == 2 && globalCenterPointsForLoopFaces.Count == 2)
                    {
                        sum = (globalCenterPointsForLoopFaces[0] + globalCenterPointsForLoopFaces[1]) / 2 + currentFacesInLoop[0].GetNormal() * 0.1;
                    }
                    return sum;
                }
            }
            catch { }

            // Reached only when no point was collected or an exception occurred, so the result is
            // null.
            return resultPoint;
        }

        /// <summary>
        /// Treats the loop as inner when, for every face, a ray from just in front of the face
        /// along its normal hits the element again. For the walls of a hole, each ray crosses the
        /// hole and meets the opposite wall. The first face whose ray hits nothing makes the result
        /// false. An exception leaves the result true.
        /// </summary>
        public static bool IsInnerLoop(Element element, List<FaceAndReference> currentFacesInLoop, Transform mainElementTransform, Options geometryOptions)
        {
            bool IsInsideSide = true;
            try
            {
                foreach (FaceAndReference fnr in currentFacesInLoop)
                {
                    var fbb = fnr.Face.GetBoundingBox();
                    // Midpoint of the face's UV bounding box, a parameter point near the middle of
                    // the face's domain.
                    UV fcenter = new UV((fbb.Max.U - fbb.Min.U) / 2 + fbb.Min.U, (fbb.Max.V - fbb.Min.V) / 2 + fbb.Min.V);
                    var ProjectedPoint = ProjectionUtils.GetPointProjected(fnr.Face, fnr.GetNormal());
                    // The evaluated point is moved 0.01 off the face along its normal, so the ray
                    // does not start on the face it belongs to.
                    var ptFromFace = fnr.Face.Evaluate(fcenter) + fnr.Face.GetNormal(fnr.Face.GetNotTransformedOrigin()) * 0.01;
                    var nrm = fnr.GetNormal();
                    if (mainElementTransform != null)
                    {
                        // The start point is moved into element space, while nrm from
                        // fnr.GetNormal() is used for the direction as it is.
                        ptFromFace = mainElementTransform.OfPoint(ptFromFace);
                    }
                    // A 10000-unit ray, matching the length used in GetCutType.
                    Line lt = LineUtils.NewLineBound(ptFromFace, ptFromFace + nrm * 10000);
                    List<Autodesk.Revit.DB.Face> facesintersected = new List<Autodesk.Revit.DB.Face>();
                    Transform translf = null;
                    // Tests against all of the element's geometry, not only the loop's faces.
                    var intersectionPoints = IntersectionUtils.FindIntersectionsMethodEPP(lt, element, ref facesintersected, ref translf, geometryOptions);
                    // A null result and an empty result both mean the ray left the element, so the
                    // loop is not inner.
                    if (intersectionPoints == null)
                    {
                        return false;
                    }
                    else if (intersectionPoints.Count == 0)
                    {
                        return false;
                    }
                }

            }
            catch { }
            return IsInsideSide;
        }
        /// <summary>
        /// Variant of IsInnerLoop that flattens each face normal onto the given plane before
        /// casting, so the rays stay within that plane. Unlike the other overload, an exception
        /// here makes the result false.
        /// </summary>
        public static bool IsInnerLoop(Element element, List<FaceAndReference> currentFacesInLoop, Transform mainElementTransform, Options geometryOptions, Plane plane)
        {
            bool IsInsideSide = true;
            try
            {
                foreach (FaceAndReference fnr in currentFacesInLoop)
                {
                    var fbb = fnr.Face.GetBoundingBox();
                    UV fcenter = new UV((fbb.Max.U - fbb.Min.U) / 2 + fbb.Min.U, (fbb.Max.V - fbb.Min.V) / 2 + fbb.Min.V);
                    var ptFromFace = fnr.Face.Evaluate(fcenter) + fnr.Face.GetNormal(fnr.Face.GetNotTransformedOrigin()) * 0.01;
                    var nrm = fnr.GetNormal();
                    // Projection drops the normal's component along the plane's normal. A normal
                    // that lies entirely along the plane's normal becomes zero length, and the
                    // line built from it fails, which the catch turns into false.
                    nrm = VectorUtils.GetVectorOnPlane(nrm, plane);
                    if (mainElementTransform != null)
                    {
                        ptFromFace = mainElementTransform.OfPoint(ptFromFace);
                    }
                    Line lt = LineUtils.NewLineBound(ptFromFace, ptFromFace + nrm * 10000);
                    List<Autodesk.Revit.DB.Face> facesintersected = new List<Autodesk.Revit.DB.Face>();
                    Transform translf = null;
                    var intersectionPoints = IntersectionUtils.FindIntersectionsMethodEPP(lt, element, ref facesintersected, ref translf, geometryOptions);
                    if (intersectionPoints == null)
                    {
                        return false;
                    }
                    else if (intersectionPoints.Count == 0)
                    {
                        return false;
                    }
                }

            }
            catch { IsInsideSide = false; }
            // True only when every face's ray found an intersection.
            return IsInsideSide;
        }
        /// <summary>
        /// Depth-first walk over face adjacency that grows currentFacesInLoop in place and returns
        /// true once it reaches a face whose qualifying neighbours are all already in the loop. For
        /// a rectangular hole A-B-C-D started at A, the walk adds B, C and D, and at D both
        /// neighbours, C and A, are present, so it returns true. Faces added on a branch that does
        /// not close are never removed, so the list keeps every face visited. loopStartFace is
        /// passed along unchanged.
        /// </summary>
        private static bool ProceedSearchInLoop(List<FaceAndReference> allFaces, FaceAndReference currentFace, Plane planePerpendicularToFacesToSearchFor, FaceAndReference loopStartFace, List<FaceAndReference> currentFacesInLoop, Document doc)
        {
            try
            {
                // Uses the same neighbour filter as the caller: a neighbour must still be in
                // allFaces and have a normal lying in the plane.
                var joinedFaceInfosAll = FacesUtilities.GetAllJoinedFaces(currentFace, doc);
                var joinedFaceInfos = joinedFaceInfosAll.FindAll(x => allFaces.Any(y => y.IsEqualTo(x.JoinedFace, doc)));
                joinedFaceInfos = joinedFaceInfos.FindAll(x => VectorUtils.GetVectorOnPlane(x.JoinedFace.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.JoinedFace.GetNormal()));
                foreach (var innerJoinedFace in joinedFaceInfos)
                {
                    // The loop counts as closed once the current face has more than one qualifying
                    // neighbour and every one of them is already in the loop. A face with no
                    // qualifying neighbours never reaches this check and returns false.
                    if (joinedFaceInfos.Count > 1 && joinedFaceInfos.All(x => currentFacesInLoop.Any(y => y.IsEqualTo(x.JoinedFace, doc))))
                    {
                        return true;
                    }
                    // A neighbour already in the loop is not visited again, which keeps the
                    // recursion from cycling around the ring forever.
                    if (!currentFacesInLoop.Any(y => y.IsEqualTo(innerJoinedFace.JoinedFace, doc)))
                    {
                        currentFacesInLoop.Add(innerJoinedFace.JoinedFace);
                        // A true result from deeper in the chain is passed straight up, ending the
                        // whole search.
                        if (ProceedSearchInLoop(allFaces, innerJoinedFace.JoinedFace, planePerpendicularToFacesToSearchFor, loopStartFace, currentFacesInLoop, doc))
                        {
                            return true;
                        }
                    }
                }
            }
            catch { }
            // No neighbour led to a closed loop, or an exception occurred.
            return false;
        }
    }

}
