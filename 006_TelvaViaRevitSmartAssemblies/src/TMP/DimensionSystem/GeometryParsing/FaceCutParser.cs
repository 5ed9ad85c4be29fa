/*
 * Finds the cuts and openings in an element's solid faces and sorts them into an ElementCuts
 * result. Parse calls CalculateCutsNEW, which starts from each group of bounding faces (top,
 * bottom, left, right, front, back). For each start face it uses GetCuts to walk through joined
 * faces whose normals lie in a chosen plane, and the walk stops where a face lies on one of the
 * element's bounding planes. Each group of faces found this way becomes a Cut, with a position, a
 * subtype, a slantwise flag and an opening flag. The cuts are then filtered by position,
 * duplicates are removed, and the openings are moved out into closed face loops. FacesUtilities
 * static flags and the document must be set before any search runs, which the constructor and
 * CalculateCutsNEW do.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using TelvaVia.Geometry;
using TelvaVia.WorkshopDrawings;
using TelvaVia.Utilities.EnumUtils;
using TelvaVia.Geometry.Comparers;
using TelvaVia.GeometryAnalyzer;

using TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using Autodesk.Revit.DB.Structure;

using PositionType = TelvaVia.WorkshopDrawings.TextNote.PositionType;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// Gets bounding planes, Doc, Pv, Transformation, settings and the opening depth threshold from
    /// ElementBoundingPlanes, and fills in the inherited AllFaces with the caller's solid faces.
    /// </summary>
    public class FaceCutParser : ElementBoundingPlanes
    {
        private Autodesk.Revit.DB.Material mainElementMaterial;

        #region PreParsing

        /// <summary>
        /// The base receives null as its first argument, so the faces to parse come only from
        /// solidFaces, which is stored into AllFaces.
        /// </summary>
        public FaceCutParser(List<FaceAndReference> solidFaces, Material mainElementMaterial, View v, FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings, Transform assemblyTransform = null, bool ShowErrorIfNoSolid = false) : 
            base(null, v, assemblyTransform, ShowErrorIfNoSolid)
        {
            // This is a static flag, so turning off material filtering here affects every later
            // FacesUtilities call, not only this parser.
            FacesUtilities.FILTER_BY_MATERIAL = false;
            SetSettings(settings);

            AllFaces = solidFaces;
            this.mainElementMaterial = mainElementMaterial;
        }

        /// <summary>
        /// The settings are applied again here, so the ones given to Parse replace those given to
        /// the constructor.
        /// </summary>
        public ElementCuts Parse(View v, FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig.SmartAssembliesSettingsVM settings)
        {
            SetSettings(settings);

            ElementCuts result = new ElementCuts();

            // Any exception during the cut search is swallowed. The result then keeps whatever
            // lists were filled before the failure.
            try
            {
                Plane testPlane = PlaneUtils.NewPlane(Pv.Front, XYZ.Zero);
                Plane testPlaneSides = PlaneUtils.NewPlane(Pv.Right, XYZ.Zero);

                // A missing assembly transform is replaced by the identity, so later code can use
                // Transformation without a null check.
                if (Transformation == null) { Transformation = Transform.Identity; }
                CalculateCutsNEW(ref result, testPlane, testPlaneSides);
            }
            catch { }

            // Depth and edge joins are computed even when the search above threw, using whatever
            // cuts were collected.
            result.CalculateDepth();

            result.CalculateEdgeJoins();

            return result;
        }

        /// <summary>
        /// Writes every cut list into result and returns result2, which is never filled. The order
        /// of steps matters: side cuts are found first, then front and back openings, then left and
        /// right openings, then top and bottom openings, and the opening extraction runs last.
        /// </summary>
        private List<Cut> CalculateCutsNEW(ref ElementCuts result, Plane testPlane, Plane testPlaneSides)
        {
            ElementBoundingFaces bf;
            // bf gives the bounding faces where each search starts; planes gives the bounding
            // planes where a search stops.
            ElementPlanes planes = GetBoundingPlanes(out bf);

            // Get front
            Plane testPlaneFront = PlaneUtils.NewPlane(Pv.Front, XYZ.Zero);

            result.planes = planes;

            List<FaceAndReference> allFaces2 = AllFaces.Select(x => x).ToList();

            List<Cut> result2 = new List<Cut>();

            // Stops searches on the left, right, top and bottom planes only. Front and back faces
            // do not end a search.
            ElementPlanes PlanesForOpeningParsing =
                        new ElementPlanes(planes.Left, planes.Right, planes.Top, planes.Bottom, null, null);

            // Stops searches on the top, bottom, front and back planes, but not on left or right.
            ElementPlanes PlanesForOpeningParsingWithFront =
                        new ElementPlanes(null, null, planes.Top, planes.Bottom, planes.Front, planes.Back);

            // Stops searches on the left, right, front and back planes, but not on top or bottom.
            ElementPlanes PlanesForOpeningParsingWithOutFrontAndBack =
                        new ElementPlanes(planes.Left, planes.Right, null, null, planes.Front, planes.Back);

            // FacesUtilities reads the document from this static field, so it must be set before
            // the first GetCuts call.
            FacesUtilities.DOCUMENT = Doc;

            // Side cuts use the plane built on Pv.Front, so only joined faces whose normals are
            // perpendicular to the front direction are followed.
            result.CutsTop = GetCuts(testPlaneFront, PlanesForOpeningParsing, bf.TopFaces, allFaces2,
                PositionType.Top, PositionType.Front | PositionType.Back, Pv.Top, false);

            result.CutsBottom = GetCuts(testPlaneFront, PlanesForOpeningParsing, bf.BottomFaces, allFaces2,
                PositionType.Bottom, PositionType.Front | PositionType.Back, Pv.Bottom, true);

            result.CutsLeft = GetCuts(testPlaneFront, PlanesForOpeningParsing, bf.LeftFaces, allFaces2,
                PositionType.Left, PositionType.Front | PositionType.Back, Pv.Left);

            result.CutsRight = GetCuts(testPlaneFront, PlanesForOpeningParsing, bf.RightFaces, allFaces2,
                PositionType.Right, PositionType.Front | PositionType.Back, Pv.Right);

            // IF NO BOTTOM CUTS ARE RECOGNISED, TAKE THEM FROM THE SIDE CUTS:

            try
            {
                // Fallback: when no cut was found from the bottom faces, left and right cuts
                // flagged Bottom are copied in. The same objects are then removed from the side
                // lists at the next filter step.
                if (result.CutsBottom.Count == 0)
                {
                    result.CutsBottom.AddRange(result.CutsLeft.FindAll(x => x.Info.Position.HasFlag(PositionType.Bottom)));
                    result.CutsBottom.AddRange(result.CutsRight.FindAll(x => x.Info.Position.HasFlag(PositionType.Bottom)));
                }
            }
            catch { }

            #region IDISTENCT
            // Each list is deduplicated twice. The second pass runs the same backward scan again
            // on the already reduced list.
            DisteinctCuts(result.CutsTop, Doc);
            DisteinctCuts(result.CutsBottom, Doc);
            DisteinctCuts(result.CutsLeft, Doc);
            DisteinctCuts(result.CutsRight, Doc);

            DisteinctCuts(result.CutsTop, Doc);
            DisteinctCuts(result.CutsBottom, Doc);
            DisteinctCuts(result.CutsLeft, Doc);
            DisteinctCuts(result.CutsRight, Doc);
            #endregion

            // Cuts flagged Top or Bottom are dropped from the side lists. For example, a left cut
            // with Position Left|Bottom is removed here and kept only in CutsBottom if the
            // fallback copied it.
            result.CutsLeft.RemoveAll(x => x.Info.Position.HasFlag(PositionType.Top) || x.Info.Position.HasFlag(PositionType.Bottom));
            result.CutsRight.RemoveAll(x => x.Info.Position.HasFlag(PositionType.Top) || x.Info.Position.HasFlag(PositionType.Bottom));

            // Top and bottom lists keep only cuts with a Top or Bottom flag. For example, a cut
            // with only Left set is dropped.
            result.CutsTop.RemoveAll(x => !x.Info.Position.HasFlag(PositionType.Top) && !x.Info.Position.HasFlag(PositionType.Bottom));
            result.CutsBottom.RemoveAll(x => !x.Info.Position.HasFlag(PositionType.Top) && !x.Info.Position.HasFlag(PositionType.Bottom));

            result.CutsLeft.RemoveAll(x => !x.Info.Position.HasFlag(PositionType.Left) && !x.Info.Position.HasFlag(PositionType.Right));
            result.CutsRight.RemoveAll(x => !x.Info.Position.HasFlag(PositionType.Left) && !x.Info.Position.HasFlag(PositionType.Right));

            bool SomeElementsRemovedInFrontAndBackSearch = false;

            // Front and back openings are searched only when the element has faces on at least one
            // of these sides. Otherwise both lists stay as ElementCuts created them.
            if (bf.FrontFaces.Count > 0 || bf.BackFaces.Count > 0)
            {
                //FrontOpenings
                result.CutsFrontOpenings = GetCuts(planes.Top.Plane, PlanesForOpeningParsingWithOutFrontAndBack, bf.FrontFaces, allFaces2,
                            PositionType.Front, PositionType.Top | PositionType.Bottom | PositionType.Front);

                //BackOpenings
                result.CutsBackOpenings = GetCuts(planes.Top.Plane, PlanesForOpeningParsingWithOutFrontAndBack, bf.BackFaces, allFaces2,
                            PositionType.Back, PositionType.Top | PositionType.Bottom | PositionType.Back);
                result.CutsFrontOpenings.RemoveAll(x => x.Info.Position.HasFlag(PositionType.Top) || x.Info.Position.HasFlag(PositionType.Bottom));
                result.CutsBackOpenings.RemoveAll(x => x.Info.Position.HasFlag(PositionType.Top) || x.Info.Position.HasFlag(PositionType.Bottom));

                // Second pass: follow faces with normals in the left plane, stopping on the top,
                // bottom, front and back planes.
                List<Cut> cuts = GetCuts(planes.Left.Plane, PlanesForOpeningParsingWithFront, bf.FrontFaces, allFaces2,
                            PositionType.Front, PositionType.Front | PositionType.Left | PositionType.Right);

                result.CutsFrontOpenings.AddRange(cuts);
                if (cuts.Count > 0)
                {
                    // Records that the front search through the left plane found cuts. This later
                    // decides how top openings are handled.
                    SomeElementsRemovedInFrontAndBackSearch = true;
                }

                cuts = GetCuts(planes.Left.Plane, PlanesForOpeningParsingWithFront, bf.BackFaces, allFaces2,
                            PositionType.Back, PositionType.Back | PositionType.Left | PositionType.Right);

                result.CutsBackOpenings.AddRange(cuts);

                DisteinctCuts(result.CutsFrontOpenings, Doc);
                DisteinctCuts(result.CutsBackOpenings, Doc);

                DisteinctCuts(result.CutsFrontOpenings, Doc);
                DisteinctCuts(result.CutsBackOpenings, Doc);

                try
                {
                    result.CutsFrontOpenings.FindAll(x => x.Info.Position.HasFlag(PositionType.Back)).ForEach(y =>
                            {
                                // Swaps Front for Back in the alternative position. For example,
                                // Top|Bottom|Front becomes Top|Bottom, and then Top|Bottom|Back.
                                y.Info.OpeningAlternativePosition = (y.Info.OpeningAlternativePosition & ~PositionType.Front) | PositionType.Back;
                            });
                }
                catch { }

                try
                {
                    result.CutsBackOpenings.FindAll(x => x.Info.Position.HasFlag(PositionType.Front)).ForEach(y =>
                            {
                                // Mirror case: a back opening flagged Front gets Back replaced by
                                // Front in its alternative position.
                                y.Info.OpeningAlternativePosition = (y.Info.OpeningAlternativePosition & ~PositionType.Back) | PositionType.Front;
                            });

                }
                catch { }
            }

            // Left and right openings follow faces with normals in the top plane and stop on the
            // side, front and back planes. Hits flagged Front or Back are dropped next.
            result.CutsLeftOpenings = GetCuts(planes.Top.Plane, PlanesForOpeningParsingWithOutFrontAndBack, bf.LeftFaces, allFaces2,
                            PositionType.Left, PositionType.Top | PositionType.Bottom | PositionType.Left);
            result.CutsRightOpenings = GetCuts(planes.Top.Plane, PlanesForOpeningParsingWithOutFrontAndBack, bf.RightFaces, allFaces2,
                            PositionType.Right, PositionType.Top | PositionType.Bottom | PositionType.Right);

            result.CutsLeftOpenings.RemoveAll(x => x.Info.Position.HasFlag(PositionType.Front) || x.Info.Position.HasFlag(PositionType.Back));
            result.CutsRightOpenings.RemoveAll(x => x.Info.Position.HasFlag(PositionType.Front) || x.Info.Position.HasFlag(PositionType.Back));

            // Both lists are created fresh here, so the opening filters further down never meet a
            // missing list, even if the search below throws.
            result.CutsTopOpenings = new List<Cut>();
            result.CutsBottomOpenings = new List<Cut>();
            try
            {
                List<Cut> cuts = GetCuts(planes.Left.Plane, PlanesForOpeningParsingWithFront, bf.BottomFaces,
                    allFaces2,
                        PositionType.Bottom, PositionType.Top | PositionType.Bottom);

                // Keeps only bottom cuts whose Position has exactly one flag. For example, Bottom
                // is kept, while Bottom|Left is dropped.
                result.CutsBottomOpenings.AddRange(cuts.FindAll(x => x.Info.Position.GetIndividualFlags().Count() == 1));

                cuts = GetCuts(planes.Left.Plane, PlanesForOpeningParsingWithFront, bf.TopFaces,
                    allFaces2, 
                        PositionType.Top, PositionType.Left | PositionType.Right);

                // When the front search found nothing, each top cut's alternative position also
                // gets Front or Back, copied from its own Position flag, and all top cuts are
                // kept.
                if (!SomeElementsRemovedInFrontAndBackSearch)
                {
                    try
                    {
                        //alternative position top is calculated based on min max values, so we calculate direction of opening based on edge
                        foreach (Cut c in cuts)
                        {
                            if (c.Info.Position.Has(PositionType.Front))
                            {
                                c.Info.OpeningAlternativePosition = c.Info.OpeningAlternativePosition | PositionType.Front;
                            }
                            else if (c.Info.Position.Has(PositionType.Back))
                            {
                                c.Info.OpeningAlternativePosition = c.Info.OpeningAlternativePosition | PositionType.Back;
                            }
                        }
                    }
                    catch { }

                    result.CutsTopOpenings.AddRange(cuts);
                }
                else
                {
                    // When the front search did find cuts, only top cuts with a single position
                    // flag are kept.
                    result.CutsTopOpenings.AddRange(cuts.FindAll(x => x.Info.Position.GetIndividualFlags().Count() == 1));
                }
            }
            catch { }
            // The opening lists keep only cuts whose SubTypeOfCut includes Opening.
            result.CutsFrontOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsBackOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsLeftOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsRightOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsTopOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsBottomOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));

            // Cuts flagged IsOpening are gathered from all ten lists and then removed from each of
            // them. This way an opening ends up only in OpeningsAndSideHolesFront.
            List<Cut> allOpenings = new List<Cut>();

            allOpenings.AddRange(result.CutsBottom.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsTop.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsLeft.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsRight.FindAll(x => x.IsOpening));

            allOpenings.AddRange(result.CutsBackOpenings.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsFrontOpenings.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsBottomOpenings.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsLeftOpenings.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsRightOpenings.FindAll(x => x.IsOpening));
            allOpenings.AddRange(result.CutsTopOpenings.FindAll(x => x.IsOpening));
            result.CutsBackOpenings.RemoveAll(x => x.IsOpening);
            result.CutsFrontOpenings.RemoveAll(x => x.IsOpening);
            result.CutsBottomOpenings.RemoveAll(x => x.IsOpening);
            result.CutsLeftOpenings.RemoveAll(x => x.IsOpening);
            result.CutsRightOpenings.RemoveAll(x => x.IsOpening);
            result.CutsTopOpenings.RemoveAll(x => x.IsOpening);

            result.CutsBottom.RemoveAll(x => x.IsOpening);
            result.CutsTop.RemoveAll(x => x.IsOpening);
            result.CutsLeft.RemoveAll(x => x.IsOpening);
            result.CutsRight.RemoveAll(x => x.IsOpening);

            foreach (Cut c in allOpenings)
            {
                // Each opening is wrapped as a closed face loop, using its faces, the transform of
                // its first face, and its position info.
                result.OpeningsAndSideHolesFront.Add(new ClosedFaceLoop(c.FacesInCut.ToList(), false,
                    c.FacesInCut[0].T, TypeOfCut.Opening, c.Info.Position, c.Info, new List<FaceAndReference>()));
            }

            // The cuts are returned through result. The list returned here is always empty.
            return result2;
        }
        #endregion

        /// <summary>
        /// Starts the recursive walk with a new, empty list of visited faces.
        /// </summary>
        private static bool ProceedSearchInCut(List<FaceAndReference> allFaces, JoinedFaceInfo currentFace, 
            Plane planePerpendicularToFacesToSearchFor, 
            ElementPlanes planes,
            List<FaceAndReference> currentFacesInCut, List<FaceAndReference> facesOnWhichSearchTerminated,
            Transform t, Document doc, List<JoinedFaceInfo> facesOnWhichSearchTerminatedJ)
        {
            return ProceedSearchInCut(allFaces, currentFace, planePerpendicularToFacesToSearchFor, planes,
                currentFacesInCut, facesOnWhichSearchTerminated, t, doc, facesOnWhichSearchTerminatedJ, new List<Face>());
        }

        /// <summary>
        /// Depth-first walk from currentFace through joined faces. It adds non-terminal faces to
        /// currentFacesInCut and faces that lie on a bounding plane to the termination lists, and
        /// the caller reads those lists directly. It always returns false.
        /// </summary>
        private static bool ProceedSearchInCut(List<FaceAndReference> allFaces, JoinedFaceInfo currentFace,
            Plane planePerpendicularToFacesToSearchFor,
            ElementPlanes planes,
            List<FaceAndReference> currentFacesInCut, List<FaceAndReference> facesOnWhichSearchTerminated,
            Transform t, Document doc, List<JoinedFaceInfo> facesOnWhichSearchTerminatedJ, List<Face> visited)
        {
            try
            {
                #region GetFilteredFaces
                // Only faces joined to currentFace are candidates. Of these, only faces that are
                // also in allFaces and whose normal lies in the search plane are kept, because
                // projecting such a normal onto the plane leaves it unchanged.
                List<JoinedFaceInfo> faces = FacesUtilities.GetAllJoinedFaces(currentFace, doc);

                List<JoinedFaceInfo> faces2 = faces.FindAll(x => allFaces.Any(y => y.IsEqualTo(x.JoinedFace, doc)));

                faces2 = faces2.FindAll(x => VectorUtils.GetVectorOnPlane(x.JoinedFace.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.JoinedFace.GetNormal()));

                // Faces already in the cut, or already visited as invalid, are skipped. This is
                // what stops the recursion from going round in a loop.
                faces2 = faces2.FindAll(x => !currentFacesInCut.Any(y => y.Face == x.JoinedFace.Face));

                faces2 = faces2.FindAll(x => !visited.Contains(x.JoinedFace.Face));

                // Only the two largest candidates by area are followed. For example, among joined
                // faces with areas 5, 3 and 1, the face of area 1 is dropped.
                faces2 = faces2.OrderByDescending(x => x.JoinedFace.Face.Area).ToList();

                if (faces2.Count > 2 && faces2.Count > 2) { faces2.RemoveRange(2, faces2.Count - 2); }
                #endregion
                #region CalculateIfSearchTerminated
                foreach (JoinedFaceInfo innerJoinedFace in faces2)
                {
                    // A face on a bounding plane ends this branch. It is recorded once, checked by
                    // geometric equality, and its neighbours are not searched.
                    if (planes.IsFaceOnAnyPlane(innerJoinedFace, PositionType.None))
                    {
                        if (!facesOnWhichSearchTerminated.Any(x => x.IsEqualTo(innerJoinedFace.JoinedFace, doc)))
                        {
                            facesOnWhichSearchTerminated.Add(innerJoinedFace.JoinedFace);
                            facesOnWhichSearchTerminatedJ.Add(innerJoinedFace);
                        }
                    }
                    else
                    {
                        // A face that is not valid for inclusion is marked visited but still
                        // passed through, so the walk can reach faces beyond it.
                        if (IsFaceValidForInclude(innerJoinedFace.JoinedFace.Face))
                        {
                            currentFacesInCut.Add(innerJoinedFace.JoinedFace);
                        }
                        else
                        {
                            visited.Add(innerJoinedFace.JoinedFace.Face);
                        }

                        ProceedSearchInCut(allFaces, innerJoinedFace, planePerpendicularToFacesToSearchFor, planes,
                                    currentFacesInCut, facesOnWhichSearchTerminated, 
                            t, doc, facesOnWhichSearchTerminatedJ, visited);
                    }
                }
                #endregion
            }
            catch { }

            return false;
        }

        /// <summary>
        /// For each start face, follows each in-plane joined face through ProceedSearchInCut. It
        /// turns each group of two or more faces, or a single slantwise face, into a Cut with
        /// position, subtype and opening flag. searchPositionType is passed to the bounding-plane
        /// test, and OpeningAlternativePosition is stored on cuts whose subtype is Opening.
        /// </summary>
        private List<Cut> GetCuts(Plane planePerpendicularToFacesToSearchFor, ElementPlanes planes, List<FaceAndReference> searchBeginFromFaces,
                    List<FaceAndReference> allPlanarFacess,
                    PositionType searchPositionType, PositionType OpeningAlternativePosition, XYZ tmpSearchDirection = null,
            bool parsingBottom = false)
        {
            List<Cut> result = new List<Cut>();

            // A local copy, so faces removed after a cut of three or more faces are excluded from
            // later searches in this call without changing the caller's list.
            List<FaceAndReference> allFaces2 = new List<FaceAndReference>(allPlanarFacess);

            try
            {
                Transform t = Transformation;

                foreach (FaceAndReference fr in searchBeginFromFaces)
                {
                    List<JoinedFaceInfo> lijfi = FacesUtilities.GetAllJoinedFaces(fr, Doc);


                    if (lijfi.Count > 0)
                    {
                        List<JoinedFaceInfo> joinedFaces = new List<JoinedFaceInfo>();
                        lijfi.ForEach(x => joinedFaces.Add(x));

                        // Keeps only joined faces whose normal lies in the search plane.
                        joinedFaces.RemoveAll(x => !VectorUtils.GetVectorOnPlane(x.JoinedFace.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.JoinedFace.GetNormal()));//Those angle from 90°
                        // A joined face that is itself a start face is not followed, so two
                        // neighbouring start faces do not form a cut from each other.
                        joinedFaces.RemoveAll(x => searchBeginFromFaces.Any(y => y.Face == x.JoinedFace.Face));

                        // The two-largest limit applies only when the start face has an edge and
                        // the CUT_CHANGES_02_26 setting is off.
                        if (joinedFaces.Count > 2 && !GLOBAL_DIMENSION_SETTINGS.CUT_CHANGES_02_26 && fr.Edge is not null)
                        {
                            //keep only the 2 largest joined faces
                            joinedFaces = joinedFaces.OrderByDescending(x => x.JoinedFace.Face.Area).ToList();
                            joinedFaces.RemoveRange(2, joinedFaces.Count - 2);
                        }

                        if (joinedFaces.Count > 0)
                        {
                            foreach (JoinedFaceInfo jf in joinedFaces)
                            {
                                // Edge0 always takes the edge of the first remaining joined face,
                                // so it is the same on every pass of this loop.
                                fr.Edge0 = joinedFaces[0].EdgeJoin.Edge;
                                List<FaceAndReference> facesInCut = new List<FaceAndReference>();

                                // The start face is counted as part of the cut only when its edge,
                                // projected onto the search plane, is parallel to neither plane
                                // axis.
                                if (fr.Edge is not null && !GLOBAL_DIMENSION_SETTINGS.CUT_CHANGES_02_26)
                                {
                                    XYZ edge = VectorUtils.GetVectorOnPlane(fr.Edge.GetVector(fr.T), planePerpendicularToFacesToSearchFor);
                                    if (!VectorUtils.IsVectorsEqualAnySide(edge, planePerpendicularToFacesToSearchFor.XVec) &&
                                        !VectorUtils.IsVectorsEqualAnySide(edge, planePerpendicularToFacesToSearchFor.YVec))
                                    {
                                        facesInCut.Add(fr);
                                    }
                                }

                                List<FaceAndReference> facesOnWhichSearchTerminated = new List<FaceAndReference>();
                                List<JoinedFaceInfo> facesOnWhichSearchTerminatedJ = new List<JoinedFaceInfo>();

                                // A joined face that already lies on a bounding plane starts no
                                // search. The cut then holds only the start face, if the edge test
                                // above added it.
                                bool AddSearchFace = !planes.IsFaceOnAnyPlane(jf, searchPositionType);
                                if (AddSearchFace == true)
                                {
                                    if (IsFaceValidForInclude(jf.JoinedFace.Face) &&
                                        allFaces2.Any(x => x.IsEqualTo(jf.JoinedFace, Doc)))
                                    {
                                        facesInCut.Add(jf.JoinedFace);
                                    }

                                    // The start face is put first in the termination lists.
                                    // IsCutConsideredAsOpening relies on this order when it reads
                                    // index 1.
                                    facesOnWhichSearchTerminated.Add(fr);
                                    facesOnWhichSearchTerminatedJ.Add(jf);

                                    ProceedSearchInCut(allFaces2, jf, planePerpendicularToFacesToSearchFor, planes,
                                               facesInCut, facesOnWhichSearchTerminated,
                                        t, Doc, facesOnWhichSearchTerminatedJ
                                        );
                                }

                                if (facesInCut.Count == 0) { continue; }

                                bool IsSlantwise = IsCutSlantwise(facesInCut);

                                // A lone face counts as a cut only when it is slantwise. For
                                // example, a single tilted chamfer face qualifies, while a single
                                // face aligned with an axis does not.
                                bool IsCutSingleSlantwise = (facesInCut.Count == 1) && IsSlantwise;

                                if (facesInCut.Count >= 2 || IsCutSingleSlantwise)
                                {
                                    CutSubType subType = GetCutSubType(Pv, facesInCut, Transformation, out IsSlantwise);
                                    bool outValue;

                                    // The cut centre ea starts as the centre of the joined face's
                                    // first loop. When the joined face lay on a plane and only one
                                    // face was found, the main face's loop is used instead.
                                    XYZ ea = EdgeUtilities.GetEdgeArrayCenter(FacesUtilities.GetNeededLoops(jf)[0], jf.JoinedFace.Face, out outValue);
                                    if (AddSearchFace == false && facesInCut.Count == 1)
                                    {
                                        ea = EdgeUtilities.GetEdgeArrayCenter(FacesUtilities.GetNeededLoopsMainFace(jf)[0], jf.MainFace.Face, out outValue);
                                    }

                                    // Plane through the middle of the cut faces' centres, with the
                                    // search plane's normal.
                                    Plane cutCenterInSearchThicknessDirectionOld = GetCenterPlaneOfFaces(facesInCut, planePerpendicularToFacesToSearchFor.Normal);

                                    List<FaceAndReference> tmpFacesInCutForMidlePointCalculation = new List<FaceAndReference>() { facesInCut.First() };

                                    TypeOfCut cutType;
                                    PositionType position = PositionType.None;
                                    List<FaceAndReference> faceInCutPerpFaces = new List<FaceAndReference>();

                                    CutInfo InfoTmpCut = null;

                                    try
                                    {
                                        bool bottom = false;
                                        try
                                        {
                                            // Checks whether any face where the search stopped
                                            // lies on the bottom plane.
                                            bottom = facesOnWhichSearchTerminatedJ.Any(x => ElementPlanes.IsFaceOnPlane(x, planes.Bottom));
                                        }
                                        catch { }

                                        if (facesInCut.Count > 1)
                                        {
                                            // if search terminated on bottom plane, take first face only, traveled faces are not included in the calculation;
                                            // if search passed more than 4 faces, ignore them, since they are too far from the first face
                                            if (bottom == false || facesInCut.Count > 4)
                                            {
                                                // calculate closest face center to line, find intersection point, get new mid point
                                                FacesUtilities.GetFaceMinMax(
                                                    tmpFacesInCutForMidlePointCalculation.Last(), out XYZ lowerLeft05, out XYZ upperRight05);

                                                //https://stackoverflow.com/questions/9605556/how-to-project-a-point-onto-a-plane-in-3d
                                                XYZ p1 = tmpFacesInCutForMidlePointCalculation.Last().GetNormalNotTransformed();
                                                // A 100-unit segment from ea along the first face's
                                                // normal. It is intersected with lines through the
                                                // first face's projected corners, running along the
                                                // search plane's axes.
                                                Line l05 = LineUtils.NewLineBound(ea, ea + p1 * 100);

                                                Plane planeed = PlaneUtils.NewPlane(planePerpendicularToFacesToSearchFor.Normal, ea);
                                                lowerLeft05 = ProjectionUtils.PointProjectionOnPlane(planeed, lowerLeft05);
                                                upperRight05 = ProjectionUtils.PointProjectionOnPlane(planeed, upperRight05);

                                                Line l1 = LineUtils.NewLineUnbound(lowerLeft05, planePerpendicularToFacesToSearchFor.XVec);
                                                Line l2 = LineUtils.NewLineUnbound(lowerLeft05, planePerpendicularToFacesToSearchFor.YVec);

                                                Line l3 = LineUtils.NewLineUnbound(upperRight05, planePerpendicularToFacesToSearchFor.XVec);
                                                Line l4 = LineUtils.NewLineUnbound(upperRight05, planePerpendicularToFacesToSearchFor.YVec);

                                                List<XYZ> intersPoints = new();

                                                intersPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(l05, l1, null));
                                                intersPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(l05, l2, null));
                                                intersPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(l05, l3, null));
                                                intersPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(l05, l4, null));

                                                // Intersections that come back null are dropped. The
                                                // rest are sorted with a comparer built on the
                                                // normal, and the first one becomes the new centre.
                                                intersPoints.RemoveAll(x => x is null);
                                                XYZ_ByDirectionComparer dc = new(p1);
                                                intersPoints.Sort(dc);

                                                if (intersPoints.Count > 0) { ea = intersPoints.First(); }
                                            }
                                        }
                                    }
                                    catch { }

                                    // Cut type and a first position are derived from the first
                                    // face only, measured around ea.
                                    cutType = FaceParser.GetCutType(Doc, AllFaces, tmpFacesInCutForMidlePointCalculation, 
                                        planePerpendicularToFacesToSearchFor,
                                        Transformation, GeometryOptions, out position, out faceInCutPerpFaces,
                                        cutCenterInSearchThicknessDirectionOld, null, true, ea, false);

                                    // A Standart subtype is kept only for openings. For example, a
                                    // three-face rectangular notch whose type is not Opening is
                                    // reclassified as NonStantart.
                                    if (subType == CutSubType.Standart && cutType != TypeOfCut.Opening) { subType = CutSubType.NonStantart; }

                                    InfoTmpCut = new CutInfo(TypeOfCut.Cut, position, subType, cutType, PositionType.None);

                                    // Overwrites the position passed to the CutInfo constructor
                                    // with one built from three axis checks.
                                    DetermineCutPosition(planePerpendicularToFacesToSearchFor,
                                        ea, cutCenterInSearchThicknessDirectionOld, tmpFacesInCutForMidlePointCalculation,
                                        InfoTmpCut);

                                    // Faces of a cut with three or more faces are taken out of the
                                    // local pool, so no later search in this call reuses them.
                                    if (facesInCut.Count >= 3)
                                    {
                                        allFaces2.RemoveAll(x => facesInCut.Any(y => y.IsEqualTo(x, Doc)));
                                    }

                                    bool IsOpening = IsCutConsideredAsOpening(fr, facesInCut, facesOnWhichSearchTerminated,
                                        IsSlantwise,
                                        subType,
                                        InfoTmpCut);

                                    // Only an info whose SubTypeOfCut equals Opening exactly gets
                                    // the caller's alternative position.
                                    if (InfoTmpCut.SubTypeOfCut == TypeOfCut.Opening)
                                    {
                                        InfoTmpCut.OpeningAlternativePosition = OpeningAlternativePosition;
                                    }

                                    if (subType == CutSubType.Standart)
                                    {
                                        // facesInCut[1] always exists here, because GetCutSubType
                                        // returns Standart only for two or three faces.
                                        StandartCut st = new StandartCut(InfoTmpCut, facesInCut, fr, facesInCut[1],
                                            IsSlantwise
                                            );
                                        st.CalculateDepth();
                                        st.IsOpening = IsOpening;
                                        result.Add(st);
                                    }
                                    else
                                    {
                                        Cut c = new Cut(InfoTmpCut, facesInCut, IsSlantwise, false) { IsOpening = IsOpening };
                                        result.Add(c);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Runs GetCutSubType and keeps only its slantwise flag.
        /// </summary>
        private bool IsCutSlantwise(List<FaceAndReference> facesInCut)
        {
            bool result = false;
            CutSubType subType = GetCutSubType(Pv, facesInCut, Transformation, out result);
            return result;
        }

        /// <summary>
        /// A cut is an opening only if it is a standard, non-slantwise cut of three faces, or of
        /// two faces when STANDART_CUT_AND_FROM_TWO_FACES is on, and its depth reaches
        /// IsOpeningifBiggerThan.
        /// </summary>
        private bool IsCutConsideredAsOpening(FaceAndReference tf, List<FaceAndReference> facesInCut, List<FaceAndReference> facesOnWhichSearchTerminated, 
            bool isSlatwise, CutSubType subType, CutInfo ci)
        {
            bool IsOpening = false;
            if (!isSlatwise && subType == CutSubType.Standart)
            {
                if (facesInCut.Count == 3 || (facesInCut.Count == 2 && GLOBAL_DIMENSION_SETTINGS.STANDART_CUT_AND_FROM_TWO_FACES))
                {
                    StandartCut st = new StandartCut(ci, facesInCut, tf, facesInCut[1],
                        isSlatwise
                    );
                    st.CalculateDepth();

                    if (facesInCut.Count == 2 && GLOBAL_DIMENSION_SETTINGS.STANDART_CUT_AND_FROM_TWO_FACES)
                    {
                        try
                        {
                            // For two faces, a second depth is measured from the second
                            // termination face. The smaller of the two depths is used. For
                            // example, depths 0.5 and 0.3 against a threshold of 0.4 give 0.3, so
                            // this is not an opening. If there is no second termination face, the
                            // first depth stands.
                            StandartCut st2 = new StandartCut(ci, facesInCut, facesOnWhichSearchTerminated[1], facesInCut[0],
                            isSlatwise
                            );
                            st2.CalculateDepth();

                            st.Depth = Math.Min(st.Depth, st2.Depth);
                        }
                        catch { }
                    }

                    if (st.Depth >= IsOpeningifBiggerThan)
                    {
                        IsOpening = true;
                    }
                }
            }

            return IsOpening;
        }

        /// <summary>
        /// Builds ci.Position as the union of up to three GetCutType results, measured against
        /// Pv.Left, Pv.Top and Pv.Front. Each result is normalised to its axis before it is
        /// combined.
        /// </summary>
        private void DetermineCutPosition(Plane planePerpendicularToFacesToSearchFor, XYZ eaCenter,
            Plane planeCrossingCutFacesInCenter, List<FaceAndReference> tmpFacesInCutForMidlePointCalculation,
            CutInfo ci)
        {
            ci.Position = PositionType.None;

            //In this method we calculate position of identified cut relative to object
            PositionType subPos = PositionType.None;
            List<FaceAndReference> hc = new List<FaceAndReference>();
            bool useMiddlePointToCalculate = true;

            // Measures from the middle point. The returned face list hc is not used.
            FaceParser.GetCutType(Doc, AllFaces, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor,
                        Transformation, GeometryOptions, out subPos, out hc, planeCrossingCutFacesInCenter, Pv.Left, 
                        true, eaCenter, useMiddlePointToCalculate);

            if (subPos != PositionType.None)
            {
                CutInfo.FixPositionType(ref subPos, PositionType.Left);
                ci.Position |= subPos;
            }
            {
                FaceParser.GetCutType(Doc, AllFaces, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor,
                         Transformation, GeometryOptions, out subPos, out hc, planeCrossingCutFacesInCenter, Pv.Top, 
                        true, eaCenter, useMiddlePointToCalculate);

                if (subPos != PositionType.None)
                {
                    CutInfo.FixPositionType(ref subPos, PositionType.Top);
                    ci.Position |= subPos;
                }
            }
            {
                FaceParser.GetCutType(Doc, AllFaces, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions,
                                out subPos, out hc, planeCrossingCutFacesInCenter, Pv.Front, 
                        true, eaCenter, useMiddlePointToCalculate);   //Parse cut

                if (subPos != PositionType.None)
                {
                    CutInfo.FixPositionType(ref subPos, PositionType.Front);
                    ci.Position |= subPos;
                }
            }
        }

        /// <summary>
        /// Returns Standart only for three faces, or for two faces when
        /// STANDART_CUT_AND_FROM_TWO_FACES is on, and only when every normal matches one of the six
        /// principal directions. Any other face count gives NonStantart, and isSlatwise reports
        /// whether any normal is off-axis.
        /// </summary>
        private static CutSubType GetCutSubType(PositionVectors pv, List<FaceAndReference> faces, Transform t, out bool isSlatwise)
        {
            isSlatwise = false;
            CutSubType result = CutSubType.NonStantart;

            //Serves for faces expected to be planar faces               
            try
            {
                if (faces.Count == 3 || (faces.Count == 2 && GLOBAL_DIMENSION_SETTINGS.STANDART_CUT_AND_FROM_TWO_FACES))
                {
                    foreach (FaceAndReference f in faces)
                    {
                        XYZ curveElementNormal = f.GetNormal();
                        // For example, normals Top, Left and Bottom give Standart. One face tilted
                        // 45 degrees stops the loop and gives slantwise NonStantart.
                        if (curveElementNormal.IsAlmostEqualTo(pv.Top) || curveElementNormal.IsAlmostEqualTo(pv.Bottom)
                            || curveElementNormal.IsAlmostEqualTo(pv.Left) || curveElementNormal.IsAlmostEqualTo(pv.Right)
                            || curveElementNormal.IsAlmostEqualTo(pv.Front) || curveElementNormal.IsAlmostEqualTo(pv.Back))
                        {
                            continue;
                        }
                        else
                        {
                            //some wall cuts meet these conditions, wall cuts are non standart cuts
                            isSlatwise = true;
                            return CutSubType.NonStantart;
                        }
                    }

                    return CutSubType.Standart;
                }
                else
                {
                    foreach (FaceAndReference f in faces)
                    {
                        XYZ curveElementNormal = f.GetNormal();
                        if (curveElementNormal.IsAlmostEqualTo(pv.Top) || curveElementNormal.IsAlmostEqualTo(pv.Bottom)
                            || curveElementNormal.IsAlmostEqualTo(pv.Left) || curveElementNormal.IsAlmostEqualTo(pv.Right)
                            || curveElementNormal.IsAlmostEqualTo(pv.Front) || curveElementNormal.IsAlmostEqualTo(pv.Back))
                        {
                            continue;
                        }
                        else
                        {
                            // For other face counts the loop keeps going after an off-axis face.
                            // Only the flag changes, and the result stays NonStantart.
                            isSlatwise = true;
                        }
                    }
                }
            }
            catch { }

            // If an exception is swallowed, NonStantart is returned, with the slantwise flag as it
            // was set so far.
            return result;
        }

        /// <summary>
        /// Calculates if this face should be included in cut faces.
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        private static bool IsFaceValidForInclude(Face f)
        {
            try
            {
                // With INCLUDE_ONLY_PLANARFACES_IN_CUTS on, curved faces are rejected. Otherwise,
                // and on any exception, every face is accepted.
                if (GLOBAL_DIMENSION_SETTINGS.INCLUDE_ONLY_PLANARFACES_IN_CUTS)
                {
                    return f is PlanarFace;
                }
                else
                {
                    return true;
                }
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Removes later duplicates and keeps the earliest cut of each group equal under
        /// CutComparerEq.IsSame. Walking i downward means a removal never shifts the earlier
        /// indices still to be checked. For example, [A, B, A'] with A' the same as A becomes [A,
        /// B].
        /// </summary>
        public static void DisteinctCuts(List<Cut> CutsLeftOpenings, Document doc)
        {
            try
            {
                for (int i = CutsLeftOpenings.Count - 1; i >= 1; i--)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (CutComparerEq.IsSame(CutsLeftOpenings[i], CutsLeftOpenings[j], doc))
                        {
                            CutsLeftOpenings.RemoveAt(i);
                            // After a removal the inner loop stops, because index i now holds a
                            // different cut.
                            break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns a plane with the given normal through the middle of the bounding box of the face
        /// centres. It returns null for an empty list or on failure.
        /// </summary>
        public static Plane GetCenterPlaneOfFaces(List<FaceAndReference> facesInCut, XYZ normal)
        {
            List<XYZ> points;

            try
            {
                points = new List<XYZ>();

                foreach (FaceAndReference f in facesInCut)
                {
                    points.Add(FaceUtils.GetFaceCenter(f.Face, null));
                }

                // A single face needs no box; its centre is used directly.
                if (points.Count == 1) { return PlaneUtils.NewPlane(normal, points[0]); }

                // Outline grows to contain every centre. For example, centres (0,0,0), (2,0,0) and
                // (1,4,0) give min (0,0,0) and max (2,4,0), so the middle is (1,2,0).
                Outline outline = new Outline(points[0], points[1]);

                for (int i = 2; i < points.Count; ++i)
                {
                    outline.AddPoint(points[i]);
                }
                XYZ ea = PointUtils.GetMiddlePoint(outline.MinimumPoint, outline.MaximumPoint);

                return PlaneUtils.NewPlane(normal, ea);
            }
            catch { }

            // Reached only when an exception was swallowed, for example when points[0] fails on an
            // empty list.
            return null;
        }
    }
}
