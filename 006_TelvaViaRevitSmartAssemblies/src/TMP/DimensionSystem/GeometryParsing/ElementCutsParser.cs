/*
 * Finds the cuts, bevels and openings of one Revit element by walking chains of joined faces. Each
 * walk starts on a face lying on one of the element's bounding planes, follows joined faces whose
 * normals lie in a chosen plane, and stops on faces that sit on a bounding plane again. Parse
 * calls GetViewFaces before reading AllFaces and fills closed-inner-loop openings for three
 * directions. CalculateCutsNEW then runs GetCuts per side and direction, and filters, deduplicates
 * and sorts the resulting Cut objects into the ElementCuts lists, moving cuts judged to be
 * openings into OpeningsAndSideHolesFront. Element, document, transformation, Pv and the face list
 * come from the base class, and several switches are read from GLOBAL_DIMENSION_SETTINGS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using TelvaVia.GeometryAnalyzer;
using TelvaVia.Geometry;
using TelvaVia.Geometry.Comparers;
using TelvaVia.Revit.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions;
using TelvaVia.Utilities.EnumUtils;
using Line = Autodesk.Revit.DB.Line;
using TextNote = TelvaVia.WorkshopDrawings.TextNote;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Utilities;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// Builds on ElementBoundingPlanes, reusing its element, document, view faces, transformation
    /// and bounding-plane lookup. Parse is the entry point, and each call to it replaces the stored
    /// settings.
    /// </summary>
    public class ElementCutsParser : ElementBoundingPlanes
    {
        /// <summary>
        /// Read only by ProceedSearchInCut. While it is true, every qualifying joined face is
        /// followed at each step of the walk. Setting it to false keeps only the two largest faces
        /// by area at each step.
        /// </summary>
        public static bool Dangerous_2017_04_20_Change = true;

        /// <summary>
        /// Element, view, transform and the error flag go to the base constructor. Settings are
        /// applied here and again on every Parse call.
        /// </summary>
        public ElementCutsParser(Element el, View v, SmartAssembliesSettingsVM settings, Transform assemblyTransform = null, bool ShowErrorIfNoSolid = false, bool isT4RConfig = false) : base(el, v, assemblyTransform, ShowErrorIfNoSolid)
        {         
            SetSettings(settings);
        }

        /// <summary>
        /// Returns an ElementCuts even when geometry processing throws. The empty catch means the
        /// result then holds only the lists filled before the failure, and CalculateDepth and
        /// CalculateEdgeJoins still run on it.
        /// </summary>
        public ElementCuts Parse(View v, SmartAssembliesSettingsVM settings)
        {
            SetSettings(settings);
            // Fills AllFaces for this view, which the copy below and CalculateCutsNEW both read.
            GetViewFaces(v, false);
            ElementCuts result = new ElementCuts();
            try
            {
                // Plane with normal Pv.Front through the origin, used here for the front
                // closed-loop check.
                Plane testPlane = PlaneUtils.NewPlane(Pv.Front, XYZ.Zero);
                Plane testPlaneSides = PlaneUtils.NewPlane(Pv.Right, XYZ.Zero);
                // Makes a separate list so that material filtering yields its own list while
                // AllFaces keeps every face. CalculateCutsNEW later compares the two counts.
                List<FaceAndReference> tmpFaces = AllFaces.Select(x => x).ToList();

                // Drops faces by the element's material rules. Faces removed here can't be added
                // to a cut unless the missing-cut search below runs.
                tmpFaces = FacesUtilities.FilterOutByMaterial(Elem, tmpFaces);

                // Receives Transformation before the identity default further down is applied, so
                // it may get null.
                ClosedLoopByEdgesParser newClosedLoopsParser = new ClosedLoopByEdgesParser(v, Elem, tmpFaces, Transformation, GeometryOptions, Pv);
                // Front, top and left closed inner loops are stored as separate lists. Later,
                // every cut judged to be an opening is appended to the front list.
                result.OpeningsAndSideHolesFront = newClosedLoopsParser.IsFaceInClosedInnerLoop(testPlane);
                result.OpeningsAndSideHolesTop = newClosedLoopsParser.IsFaceInClosedInnerLoop(PlaneUtils.NewPlane(Pv.Top, XYZ.Zero));
                result.OpeningsAndSideHolesLeft = newClosedLoopsParser.IsFaceInClosedInnerLoop(PlaneUtils.NewPlane(Pv.Left, XYZ.Zero));

                
                // Defaults the transform so that GetCutSubType, FaceParser.GetCutType and the
                // reposition step in GetCuts never get a null transform.
                if (Transformation == null)
                {
                    Transformation = Transform.Identity;
                }

                 // Passed by ref because the method fills the many lists on the same result
                 // object.
                 CalculateCutsNEW(ref result, testPlane, testPlaneSides);
            }
            catch
            {

            }
            
            // Runs after the try block, so depth and edge joins are computed on whatever cuts were
            // collected, including an empty result.
            result.CalculateDepth();
            result.CalculateEdgeJoins();
            return result;
        }

        /// <summary>
        /// Fills all cut and opening lists of result in fixed stages. First come side cuts (top,
        /// bottom, left, right) found from faces on those bounding planes. Next, flag-based
        /// filtering and deduplication. Then opening searches from front/back, left/right and
        /// top/bottom faces. Last, cuts flagged IsOpening are moved from every list into
        /// OpeningsAndSideHolesFront.
        /// </summary>
        private List<Cut> CalculateCutsNEW(ref ElementCuts result, Plane testPlane, Plane testPlaneSides)
        {
            ElementBoundingFaces elementBoundingFaces;
            // Returns the element's six bounding planes, and through the out argument the faces
            // lying on each of them, which serve as start faces for every search.
            ElementPlanes elementPlanes = GetBoundingPlanes(out elementBoundingFaces);
            // Its normal is Pv.Front, so the four side searches below follow only joined faces
            // whose normals are perpendicular to Pv.Front.
            Plane frontPlaneMain = PlaneUtils.NewPlane(Pv.Front, XYZ.Zero);
          

            result.planes = elementPlanes;
           

            /**************************************************************************************************************/

            List<FaceAndReference> tmpFaces = AllFaces.Select(x => x).ToList();

            // Material-filtered faces; GetCuts adds a joined face to a cut only if it appears in
            // this list.
            tmpFaces = FacesUtilities.FilterOutByMaterial(Elem, tmpFaces);

            List<Cut> cutsList = new List<Cut>();

            // Front and Back are null, so a walk around the front direction ends only on faces on
            // the left, right, top or bottom planes. The sidePlanes and topPlanes sets likewise
            // leave out the planes parallel to their walk direction.
            ElementPlanes frontPlanes = new ElementPlanes(elementPlanes.Left, elementPlanes.Right, elementPlanes.Top, elementPlanes.Bottom, null, null);
            ElementPlanes sidePlanes = new ElementPlanes(null, null, elementPlanes.Top, elementPlanes.Bottom, elementPlanes.Front, elementPlanes.Back);
            ElementPlanes topPlanes = new ElementPlanes(elementPlanes.Left, elementPlanes.Right, null, null, elementPlanes.Front, elementPlanes.Back);

            // Sets the shared static document on FacesUtilities before any GetCuts call. The value
            // stays set after this method returns.
            FacesUtilities.DOCUMENT = Doc;

          

            // Each side search starts from the faces on that bounding plane and uses Front|Back as
            // the alternative opening position. Default reposition is on. Example: a rectangular
            // notch cut into the top face is reached from a top start face and runs wall, floor,
            // wall until a face back on a bounding plane ends the walk.
            result.CutsTop = GetCuts(frontPlaneMain, frontPlanes, elementBoundingFaces.TopFaces, tmpFaces, TextNote.PositionType.Top, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Top);
            result.CutsBottom = GetCuts(frontPlaneMain, frontPlanes, elementBoundingFaces.BottomFaces, tmpFaces, TextNote.PositionType.Bottom, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Bottom);
            result.CutsLeft = GetCuts(frontPlaneMain, frontPlanes, elementBoundingFaces.LeftFaces, tmpFaces, TextNote.PositionType.Left, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Left);
            result.CutsRight = GetCuts(frontPlaneMain, frontPlanes, elementBoundingFaces.RightFaces, tmpFaces, TextNote.PositionType.Right, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Right);

          

            ///////////////////////////Here missing cuts is calculated

            /// where material is not specified it does not works
            
            if (Elem.IsElementCutted() && (AllFaces.Count != tmpFaces.Count))
            {
                // Runs only when the element reports being cut and material filtering removed at
                // least one face. It repeats the four side searches over all faces with nonzero
                // area and appends their results. The duplicates this creates are removed by
                // DistinctCuts below.
                FindMissingCutsWithoutFileteringByMaterial(result, elementBoundingFaces, frontPlaneMain, frontPlanes);
            }

            /**************************************************************************************************************/

            try
            {
                // Fallback when no bottom cut was found. Left and right cuts whose Position
                // includes Bottom are copied in, and the same Cut objects then sit in two lists.
                // Example: a corner notch flagged Left|Bottom found from the left face also lands
                // in CutsBottom.
                if (result.CutsBottom.Count == 0)
                {
                    result.CutsBottom.AddRange(result.CutsLeft.FindAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Bottom)));
                    result.CutsBottom.AddRange(result.CutsRight.FindAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Bottom)));
                }

                if (result.CutsTop.Count == 0)
                {
                    result.CutsTop.AddRange(result.CutsLeft.FindAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Top)));
                    result.CutsTop.AddRange(result.CutsRight.FindAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Top)));
                }
            }
            catch
            {
                
            }

            // Removes later entries that CutComparerEq treats as the same cut, keeping the first
            // occurrence in each list.
            DistinctCuts(result.CutsTop, Doc);
            DistinctCuts(result.CutsBottom, Doc);
            DistinctCuts(result.CutsLeft, Doc);
            DistinctCuts(result.CutsRight, Doc);


            /***************************************************************************/
            //HERE WAS A MISSING REMOVING OF EAE WHEN MAIN FACE WAS IN CUT
            DistinctCuts(result.CutsTop, Doc);
            DistinctCuts(result.CutsBottom, Doc);
            DistinctCuts(result.CutsLeft, Doc);
            DistinctCuts(result.CutsRight, Doc);



            // Any cut carrying Top or Bottom is dropped from the left list, whether or not the
            // fallback above copied it into CutsTop or CutsBottom. The non-short-circuit | gives
            // the same result as ||.
            result.CutsLeft.RemoveAll(x =>
            x.Info.Position.HasFlag(TextNote.PositionType.Top)
            |
            x.Info.Position.HasFlag(TextNote.PositionType.Bottom)
            );

            result.CutsRight.RemoveAll(x =>
            x.Info.Position.HasFlag(TextNote.PositionType.Top)
            |
            x.Info.Position.HasFlag(TextNote.PositionType.Bottom)
            );

            // Top and bottom lists keep only cuts whose Position includes Top or Bottom. Example:
            // a cut found from a top face but positioned only Left|Front is dropped here.
            result.CutsTop.RemoveAll(x =>
            (
            !x.Info.Position.HasFlag(TextNote.PositionType.Top)
            &
            !x.Info.Position.HasFlag(TextNote.PositionType.Bottom)
            ));

            result.CutsBottom.RemoveAll(x =>
            (
            !x.Info.Position.HasFlag(TextNote.PositionType.Top)
            &
            !x.Info.Position.HasFlag(TextNote.PositionType.Bottom)
            ));

            // After this and the earlier removal, a cut kept in a side list has Left or Right and
            // has neither Top nor Bottom.
            result.CutsLeft.RemoveAll(x =>
            (
            !x.Info.Position.HasFlag(TextNote.PositionType.Left)
            &
            !x.Info.Position.HasFlag(TextNote.PositionType.Right)
            ));

            result.CutsRight.RemoveAll(x =>
            (
            !x.Info.Position.HasFlag(TextNote.PositionType.Left)
            &
            !x.Info.Position.HasFlag(TextNote.PositionType.Right)
            ));

            // Set true only when the front-face search along the left plane returns cuts; the
            // matching back-face search doesn't set it. It decides how top-face opening cuts are
            // kept further down.
            bool existsInFrontOrBackOpenings = false;

            // Front and back opening searches run only when at least one face lies on the front or
            // back bounding plane. Otherwise the front and back opening lists keep whatever the
            // ElementCuts object already held.
            if (elementBoundingFaces.FrontFaces.Count > 0 || elementBoundingFaces.BackFaces.Count > 0)
            {
                // Walks from front faces along joined faces whose normals lie in the top plane,
                // stopping on left, right, front or back planes. Reposition is off (last argument
                // false), so the center from the joined face's loop is used as found.
                result.CutsFrontOpenings = GetCuts(elementPlanes.Top.Plane, topPlanes, elementBoundingFaces.FrontFaces, tmpFaces, TextNote.PositionType.Front, TextNote.PositionType.Top | TextNote.PositionType.Bottom | TextNote.PositionType.Front, null, false);
                result.CutsBackOpenings = GetCuts(elementPlanes.Top.Plane, topPlanes, elementBoundingFaces.BackFaces, tmpFaces, TextNote.PositionType.Back, TextNote.PositionType.Top | TextNote.PositionType.Bottom | TextNote.PositionType.Back, null, false);

                // Removal happens before the side-plane cuts are appended, so those cuts may still
                // carry Top or Bottom.
                result.CutsFrontOpenings.RemoveAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Top) || x.Info.Position.HasFlag(TextNote.PositionType.Bottom));
                result.CutsBackOpenings.RemoveAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Top) || x.Info.Position.HasFlag(TextNote.PositionType.Bottom));

                // Second front pass, walking along faces whose normals lie in the left plane and
                // stopping on top, bottom, front or back planes. Its alternative position is
                // Left|Right|Front.
                List<Cut> openCuts = GetCuts(elementPlanes.Left.Plane, sidePlanes, elementBoundingFaces.FrontFaces, tmpFaces,
                    TextNote.PositionType.Front, TextNote.PositionType.Left | TextNote.PositionType.Right | TextNote.PositionType.Front, null, false);
                result.CutsFrontOpenings.AddRange(openCuts);

                if (openCuts.Count > 0)
                {
                    existsInFrontOrBackOpenings = true;
                }

                openCuts = GetCuts(elementPlanes.Left.Plane, sidePlanes, elementBoundingFaces.BackFaces, tmpFaces,
                    TextNote.PositionType.Back, TextNote.PositionType.Left | TextNote.PositionType.Right | TextNote.PositionType.Back, null, false);
                result.CutsBackOpenings.AddRange(openCuts);

                // Removes later duplicates per CutComparerEq, keeping the first occurrence.
                DistinctCuts(result.CutsFrontOpenings, Doc);
                DistinctCuts(result.CutsBackOpenings, Doc);

                //HERE WAS A MISSING REMOVING OF EAE WHEN MAIN FACE WAS IN CUT
                DistinctCuts(result.CutsFrontOpenings, Doc);
                DistinctCuts(result.CutsBackOpenings, Doc);


                try
                {
                    // A cut found from the front face but positioned at the back gets its
                    // alternative position's Front bit swapped for Back. Example: Top|Bottom|Front
                    // becomes Top|Bottom|Back, and Left|Right|Front becomes Left|Right|Back.
                    result.CutsFrontOpenings
                        .FindAll(
                            x =>
                                x.Info.Position.HasFlag(TextNote.PositionType.Back))
                                .ForEach(y =>
                                    y.Info.OpeningAlternativePosition = (y.Info.OpeningAlternativePosition & ~TextNote.PositionType.Front) |
                                        TextNote.PositionType.Back);
                }
                catch
                {

                }

                try
                {
                    // Mirror of the front case: back-face cuts positioned at the front have Back
                    // replaced by Front in their alternative position.
                    result.CutsBackOpenings
                        .FindAll(
                            x =>
                                x.Info.Position.HasFlag(TextNote.PositionType.Front))
                                .ForEach(y =>
                                    y.Info.OpeningAlternativePosition = (y.Info.OpeningAlternativePosition & ~TextNote.PositionType.Back) |
                                        TextNote.PositionType.Front);
                }
                catch
                {

                }
            }



            // Left and right openings walk along faces whose normals lie in the top plane,
            // stopping on left, right, front or back planes.
            result.CutsLeftOpenings = GetCuts(elementPlanes.Top.Plane, topPlanes, elementBoundingFaces.LeftFaces, tmpFaces, TextNote.PositionType.Left, TextNote.PositionType.Top | TextNote.PositionType.Bottom | TextNote.PositionType.Left, null, false);
            result.CutsRightOpenings = GetCuts(elementPlanes.Top.Plane, topPlanes, elementBoundingFaces.RightFaces, tmpFaces, TextNote.PositionType.Right, TextNote.PositionType.Top | TextNote.PositionType.Bottom | TextNote.PositionType.Right, null, false);

            // Any left/right opening cut positioned Front or Back is discarded.
            result.CutsLeftOpenings.RemoveAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Front) || x.Info.Position.HasFlag(TextNote.PositionType.Back));
            result.CutsRightOpenings.RemoveAll(x => x.Info.Position.HasFlag(TextNote.PositionType.Front) || x.Info.Position.HasFlag(TextNote.PositionType.Back));


            // Both lists are replaced outright, so anything ElementCuts held in them before is
            // dropped.
            result.CutsTopOpenings = new List<Cut>();
            result.CutsBottomOpenings = new List<Cut>();

            //ON NOT MAIN FACE YOU CAN FIND TO CUTS
            try
            {
                // Bottom-face search along the left plane. Only cuts whose Position splits into
                // exactly one flag through GetIndividualFlags are kept. Example: Bottom alone is
                // kept, Bottom|Front is dropped.
                List<Cut> localElementCuts = GetCuts(elementPlanes.Left.Plane, sidePlanes, elementBoundingFaces.BottomFaces,
                    tmpFaces, TextNote.PositionType.Bottom, TextNote.PositionType.Top | TextNote.PositionType.Bottom,
                    null, true);
                result.CutsBottomOpenings.AddRange(localElementCuts.FindAll(x => x.Info.Position.GetIndividualFlags().Count() == 1));

                // Top-face search along the left plane, with alternative position Left|Right.
                // Which cuts are kept depends on existsInFrontOrBackOpenings.
                localElementCuts = GetCuts(elementPlanes.Left.Plane, sidePlanes, elementBoundingFaces.TopFaces,
                    tmpFaces, TextNote.PositionType.Top,
                     TextNote.PositionType.Left | TextNote.PositionType.Right, null, true);

                // When the front side-plane search found nothing, every top-face cut is kept, and
                // those positioned Front or Back get that bit added to their alternative position.
                // Otherwise only single-flag cuts are kept, as for the bottom face.
                if (existsInFrontOrBackOpenings == false)
                {
                    try
                    {
                        foreach (Cut c in localElementCuts)
                        {
                            // Front is tested first, so a cut flagged both Front and Back gains
                            // only Front.
                            if (c.Info.Position.Has(TextNote.PositionType.Front))
                            {
                                c.Info.OpeningAlternativePosition = c.Info.OpeningAlternativePosition | TextNote.PositionType.Front;
                            }
                            else if (c.Info.Position.Has(TextNote.PositionType.Back))
                            {
                                c.Info.OpeningAlternativePosition = c.Info.OpeningAlternativePosition | TextNote.PositionType.Back;
                            }
                        }
                    }
                    catch
                    {
                    }
                    result.CutsTopOpenings.AddRange(localElementCuts);
                }
                else
                {
                    result.CutsTopOpenings.AddRange(localElementCuts.FindAll(x => x.Info.Position.GetIndividualFlags().Count() == 1));
                }
            }
            catch
            {

            }

            // Each opening list keeps only cuts whose SubTypeOfCut includes TypeOfCut.Opening.
            result.CutsFrontOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsBackOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsLeftOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsRightOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsTopOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));
            result.CutsBottomOpenings.RemoveAll(x => !x.Info.SubTypeOfCut.Has(TypeOfCut.Opening));

            // IsOpening comes from IsCutConsideredAsOpening in GetCuts, meaning a square standard
            // cut at least IsOpeningifBiggerThan deep. Such cuts are gathered from all ten lists,
            // in the order listed, before any removal.
            List<Cut> tmpConsideredAsOpenings = new List<Cut>();

            //reassing cuts as openings
            tmpConsideredAsOpenings.AddRange(result.CutsBottom.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsTop.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsLeft.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsRight.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsBackOpenings.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsFrontOpenings.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsBottomOpenings.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsLeftOpenings.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsRightOpenings.FindAll(x => x.IsOpening));
            tmpConsideredAsOpenings.AddRange(result.CutsTopOpenings.FindAll(x => x.IsOpening));

            // Removal follows collection, so each opening cut is moved out of its lists rather
            // than left in both places.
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

            // Each collected cut becomes a ClosedFaceLoop in the front openings list whatever side
            // it was found on. FacesInCut[0] exists because GetCuts creates a cut only from a
            // non-empty face set.
            foreach (Cut c in tmpConsideredAsOpenings)
            {
                result.OpeningsAndSideHolesFront.Add(new ClosedFaceLoop(
                    c.FacesInCut.Select(x => x).ToList(),
                    false, c.FacesInCut[0].T, TypeOfCut.Opening, c.Info.Position, c.Info, new List<FaceAndReference>()));
            };

          
            return cutsList;
        }

        /// <summary>
        /// Repeats the four side searches without the material filter and appends any results to
        /// the existing lists, or assigns them where a list is null. Uses the same planes and start
        /// faces as the filtered pass.
        /// </summary>
        private void FindMissingCutsWithoutFileteringByMaterial(ElementCuts result, ElementBoundingFaces boundingFaces, Plane frontPlaneMain, ElementPlanes frontPlanes)
        {
            // Null entries, entries with no face and faces whose area equals zero under
            // DoubleUtilities tolerance are left out. The material filter is not applied here.
            List<FaceAndReference> tmpFaces = AllFaces.FindAll(x => x != null && x.Face != null && !DoubleUtilities.IsDoublesEqual(x.Face.Area, 0.0));

            List<Cut> cutsOfThisType = GetCuts(frontPlaneMain, frontPlanes, boundingFaces.TopFaces,
                tmpFaces, TextNote.PositionType.Top, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Top);
            // An empty or null result leaves the target list untouched.
            if (!cutsOfThisType.IsNullOrEmptyIList())
            {
                if (result.CutsTop != null)
                {
                    result.CutsTop.AddRange(cutsOfThisType);
                }
                else
                {
                    result.CutsTop = cutsOfThisType;
                }
            }


            cutsOfThisType = GetCuts(frontPlaneMain, frontPlanes, boundingFaces.BottomFaces, tmpFaces, TextNote.PositionType.Bottom, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Bottom);
            if (!cutsOfThisType.IsNullOrEmptyIList())
            {
                if (result.CutsBottom != null)
                {
                    result.CutsBottom.AddRange(cutsOfThisType);
                }
                else
                {
                    result.CutsBottom = cutsOfThisType;
                }
            }


            cutsOfThisType = GetCuts(frontPlaneMain, frontPlanes, boundingFaces.LeftFaces, tmpFaces, TextNote.PositionType.Left, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Left);
            if (!cutsOfThisType.IsNullOrEmptyIList())
            {
                if (result.CutsLeft != null)
                {
                    result.CutsLeft.AddRange(cutsOfThisType);
                }
                else
                {
                    result.CutsLeft = cutsOfThisType;
                }
            }

            cutsOfThisType = GetCuts(frontPlaneMain, frontPlanes, boundingFaces.RightFaces, tmpFaces, TextNote.PositionType.Right, TextNote.PositionType.Front | TextNote.PositionType.Back, Pv.Right);
            if (!cutsOfThisType.IsNullOrEmptyIList())
            {
                if (result.CutsRight != null)
                {
                    result.CutsRight.AddRange(cutsOfThisType);
                }
                else
                {
                    result.CutsRight = cutsOfThisType;
                }
            }

        }

        /// <summary>
        /// Depth-first walk from currentFace. It keeps joined faces that are in allFaces, whose
        /// normal lies in the search plane, and that are not already in the cut, judged by the same
        /// face with joining edges on the same loop. Those on a bounding plane are recorded once as
        /// terminal faces. The others are added to currentFacesInCut and walked from recursively.
        /// Results come back only through the three lists passed in. An exception stops that level
        /// but keeps what was collected.
        /// </summary>
        private static bool ProceedSearchInCut(List<FaceAndReference> allFaces, JoinedFaceInfo currentFace, Plane planePerpendicularToFacesToSearchFor,
            ElementPlanes planes,
            List<FaceAndReference> currentFacesInCut, List<FaceAndReference> facesOnWhichSearchTerminated, Transform t, Document doc, List<JoinedFaceInfo> facesOnWhichSearchTerminatedJ)
        {
            try
            {
                List<JoinedFaceInfo> joinedFaces = FacesUtilities.GetAllJoinedFaces(currentFace, doc);
                // Restricting to allFaces makes faces removed by the material filter, or consumed
                // by an earlier cut in GetCuts, invisible to the walk.
                joinedFaces = joinedFaces.FindAll(x => allFaces.Any(y => y.IsEqualTo(x.JoinedFace, doc)));
                // A normal that equals its own projection onto the plane lies in that plane, so
                // only faces perpendicular to the plane's normal go on.
                joinedFaces = joinedFaces.FindAll(x => VectorUtils.GetVectorOnPlane(x.JoinedFace.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.JoinedFace.GetNormal()));
                joinedFaces = joinedFaces.FindAll(x => currentFacesInCut.Any(y => y.Face == x.JoinedFace.Face && y.FacesAreEqualIsTheirJoiningEdgesOnSameLoop(x, doc)) == false);

                // Largest faces first. This sets the visiting order and which two survive the
                // optional trim.
                joinedFaces = joinedFaces.OrderByDescending(x => x.JoinedFace.Face.Area).ToList();

                // The trim to two faces takes effect only when Dangerous_2017_04_20_Change is
                // false.
                if (joinedFaces.Count > 2 && joinedFaces.Count > 2)
                {
                    if (Dangerous_2017_04_20_Change == false)
                    {
                        joinedFaces.RemoveRange(2, joinedFaces.Count - 2);
                    }
                }

                foreach (JoinedFaceInfo innerJoinedFace in joinedFaces)
                {
                    // Passes None as the position argument, whereas GetCuts passes the side it
                    // searches from.
                    if (planes.IsFaceOnAnyPlane(innerJoinedFace, TextNote.PositionType.None))
                    {
                        // Each face is recorded as terminal at most once; the JoinedFaceInfo list
                        // is kept in step with it.
                        if (facesOnWhichSearchTerminated.Any(x => x.IsEqualTo(innerJoinedFace.JoinedFace, doc)) == false)
                        {
                            facesOnWhichSearchTerminated.Add(innerJoinedFace.JoinedFace);
                            facesOnWhichSearchTerminatedJ.Add(innerJoinedFace);
                        }
                    }
                    else
                    {
                        // Added before recursing, so the deeper call's filter excludes this face
                        // and the walk does not step straight back through it.
                        currentFacesInCut.Add(innerJoinedFace.JoinedFace);

                        ProceedSearchInCut(allFaces, innerJoinedFace, planePerpendicularToFacesToSearchFor, planes,  currentFacesInCut, facesOnWhichSearchTerminated, t, doc, facesOnWhichSearchTerminatedJ);
                    }
                }
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// For each start face, builds one candidate cut per qualifying joined face jf. The
        /// candidate is optionally the start face itself, then jf and everything the recursive walk
        /// reaches from jf. A candidate becomes a Cut when it holds at least two faces or one
        /// slanted face, and it is then classified, positioned and flagged as opening or not.
        /// Exceptions end the whole search and return the cuts found so far.
        /// </summary>
        private List<Cut> GetCuts(Plane planePerpendicularToFacesToSearchFor, ElementPlanes planes, List<FaceAndReference> searchBeginFromFaces, List<FaceAndReference> allPlanarFacess, TextNote.PositionType searchPositionType, TextNote.PositionType OpeningAlternativePosition, XYZ tmpSearchDirection = null, bool useEaCenterRecalculation = true)
        {

            /**************************************************************************************************************************************/

            List<Cut> cutsList = new List<Cut>();
            // A private copy, so removing consumed faces further down affects only this call.
            List<FaceAndReference> allPlanarFaces = new List<FaceAndReference>(allPlanarFacess);
            try
            {
                Transform thisT = this.Transformation;
                foreach (FaceAndReference faceBegin in searchBeginFromFaces)
                {
                    List<JoinedFaceInfo> allJoinedFaces = FacesUtilities.GetAllJoinedFaces(faceBegin, Doc);

                    if (allJoinedFaces.Count > 0)
                    {
                        List<JoinedFaceInfo> joinedFaces = new List<JoinedFaceInfo>();


                        allJoinedFaces.ForEach(x => joinedFaces.Add(x));

                        // Keeps joined faces whose normal lies in the search plane; the same test
                        // is used in ProceedSearchInCut.
                        joinedFaces.RemoveAll(x => VectorUtils.GetVectorOnPlane(x.JoinedFace.GetNormal(), planePerpendicularToFacesToSearchFor).IsAlmostEqualTo(x.JoinedFace.GetNormal()) == false);

                        // Drops joined faces that are themselves start faces, so a walk never
                        // begins by stepping from one face on the starting plane to another.
                        joinedFaces.RemoveAll(x => searchBeginFromFaces.Any(y => y.Face == x.JoinedFace.Face));

                        // Only when CUT_CHANGES_02_26 is false and the start face has an Edge are
                        // more than two joined faces cut back to the two largest by area.
                        if (joinedFaces.Count > 2 && GLOBAL_DIMENSION_SETTINGS.CUT_CHANGES_02_26 == false)
                        {
                            if (faceBegin.Edge != null)
                            {
                                joinedFaces = joinedFaces.OrderByDescending(x => x.JoinedFace.Face.Area).ToList();
                                joinedFaces.RemoveRange(2, joinedFaces.Count - 2);
                            }
                        }

                        if (joinedFaces.Count > 0)
                        {
                            {
                                foreach (JoinedFaceInfo jf in joinedFaces)
                                {
                                    // Set from joinedFaces[0] on every pass, so it holds the edge
                                    // joining the first entry of joinedFaces whichever jf is being
                                    // processed.
                                    faceBegin.Edge0 = joinedFaces[0].EdgeJoin.Edge;
                                    List<FaceAndReference> facesInCut = new List<FaceAndReference>();
                                    // The start face joins the cut only when it has an Edge,
                                    // CUT_CHANGES_02_26 is false, and the edge, projected into the
                                    // search plane, runs along neither of the plane's X and Y
                                    // axes. An edge along either axis leaves it out.
                                    if (faceBegin.Edge != null && GLOBAL_DIMENSION_SETTINGS.CUT_CHANGES_02_26 == false)
                                    {
                                        XYZ edgeVector = faceBegin.Edge.GetVector(faceBegin.T);
                                        edgeVector = VectorUtils.GetVectorOnPlane(edgeVector, planePerpendicularToFacesToSearchFor);
                                        if (VectorUtils.IsVectorsEqualAnySide(edgeVector, planePerpendicularToFacesToSearchFor.XVec) == false &&
                                            VectorUtils.IsVectorsEqualAnySide(edgeVector, planePerpendicularToFacesToSearchFor.YVec) == false)
                                        {
                                            facesInCut.Add(faceBegin);
                                        }
                                    }
                                    // Fresh terminal lists for every jf, so each candidate cut
                                    // records its own end faces.
                                    List<FaceAndReference> facesOnWhichSearchTerminated = new List<FaceAndReference>();
                                    List<JoinedFaceInfo> facesOnWhichSearchTerminatedJ = new List<JoinedFaceInfo>();

                                    // A jf lying on a bounding plane ends the search at once,
                                    // leaving facesInCut with at most the start face.
                                    bool notOnAnyPlane = !planes.IsFaceOnAnyPlane(jf, searchPositionType);

                                    if (notOnAnyPlane)
                                    {
                                        // jf is added only if it passes IsFaceValidForInclude and
                                        // is still in allPlanarFaces. The walk below starts from
                                        // jf either way.
                                        if (IsFaceValidForInclude(jf.JoinedFace.Face) && allPlanarFaces.Any(x => x.IsEqualTo(jf.JoinedFace, Doc)))
                                        {
                                            facesInCut.Add(jf.JoinedFace);
                                        }

                                        // The start face is recorded first, so
                                        // facesOnWhichSearchTerminated[1] is the first end face
                                        // found by the walk; IsCutConsideredAsOpening reads that
                                        // entry.
                                        facesOnWhichSearchTerminated.Add(faceBegin);
                                        facesOnWhichSearchTerminatedJ.Add(jf);

                                        // Marks where the walk's additions begin, so the validity
                                        // filter below checks only faces the walk appended. It
                                        // runs backwards so each RemoveAt leaves the unchecked
                                        // indexes unchanged.
                                        int searchStart = facesInCut.Count;
                                        ProceedSearchInCut(allPlanarFaces, jf, planePerpendicularToFacesToSearchFor, planes, facesInCut, facesOnWhichSearchTerminated, thisT, Doc, facesOnWhichSearchTerminatedJ);
                                        for (int k = facesInCut.Count - 1; k >= searchStart; k--)
                                        {
                                            if (!IsFaceValidForInclude(facesInCut[k].Face))
                                            {
                                                facesInCut.RemoveAt(k);
                                            }
                                        }
                                    }

                                    // Example: a single flat face with an axis normal is skipped,
                                    // a single bevel face at 45 degrees passes as slanted, and any
                                    // two or more faces pass.
                                    if (facesInCut.Count > 0)
                                    {
                                        bool isSlatwise = IsCutSlantwise(facesInCut);

                                        bool checkIfFaceAtAngleAndIsBevelling = facesInCut.Count == 1 && isSlatwise == true;

                                        if ((facesInCut.Count >= 2 | checkIfFaceAtAngleAndIsBevelling))
                                        {
                                            // Overwrites isSlatwise with the same computation done
                                            // just above.
                                            CutSubType subType = GetCutSubType(Pv, facesInCut, this.Transformation, out isSlatwise);
                                            bool trueEa;
                                            // The cut's reference point starts as the center of
                                            // the first needed loop on jf's joined face.
                                            XYZ eaCenter = EdgeUtilities.GetEdgeArrayCenter(FacesUtilities.GetNeededLoops(jf)[0], jf.JoinedFace.Face, out trueEa);
                                            // When jf lay on a bounding plane nothing was walked
                                            // and facesInCut holds only the start face, so the
                                            // center is taken from the main face side of the join
                                            // instead.
                                            if (notOnAnyPlane == false && facesInCut.Count == 1)
                                            {
                                                eaCenter = EdgeUtilities.GetEdgeArrayCenter(FacesUtilities.GetNeededLoopsMainFace(jf)[0], jf.MainFace.Face, out trueEa);
                                            }
                                            Plane planeCrossingCutFacesInCenter = GetCenterPlaneOfFaces(facesInCut, planePerpendicularToFacesToSearchFor.Normal);
                                            // Only the first face of the cut is used for the cut
                                            // type, the position probes and the repositioning box.
                                            List<FaceAndReference> tmpFacesInCutForMidlePointCalculation = new List<FaceAndReference> { facesInCut.First() };

                                            TextNote.PositionType positionTypeToSet = TextNote.PositionType.None;
                                            List<FaceAndReference> ttList = new List<FaceAndReference>();

                                            try
                                            {
                                                bool terminatedOnBottom = false;
                                                try
                                                {
                                                    terminatedOnBottom = facesOnWhichSearchTerminatedJ.Any(x => ElementPlanes.IsFaceOnPlane(x, planes.Bottom));
                                                }
                                                catch
                                                {
                                                }

                                                // Repositioning applies to multi-face cuts when
                                                // reposition is enabled and the walk did not end on
                                                // the bottom plane, or the cut has more than four
                                                // faces. Example: three faces ending elsewhere, yes;
                                                // three ending on the bottom, no; five ending on the
                                                // bottom, yes; any opening search passing false, no.
                                                bool reposition = facesInCut.Count > 1 && (terminatedOnBottom == false || facesInCut.Count > 4
                                                   ) && useEaCenterRecalculation;

                                                if (reposition)
                                                {
                                                    XYZ minXYZ;
                                                    XYZ maxXYZ;

                                                    // Moves eaCenter along the first face's
                                                    // untransformed normal onto a line through a corner
                                                    // of that face's min/max box. The box corners are
                                                    // projected onto a plane through eaCenter
                                                    // perpendicular to the search normal. Four unbounded
                                                    // lines through them run along the plane's X and Y
                                                    // axes and are intersected with a 100-unit line
                                                    // starting at eaCenter.
                                                    FacesUtilities.GetFaceMinMax(tmpFacesInCutForMidlePointCalculation.Last(), out minXYZ, out maxXYZ);

                                                    XYZ fromCenterVector = tmpFacesInCutForMidlePointCalculation.Last().GetNormalNotTransformed();
                                                    Line crossingLine = LineUtils.NewLineBound(eaCenter, eaCenter + fromCenterVector * 100);
                                                    Plane crPl = PlaneUtils.NewPlane(planePerpendicularToFacesToSearchFor.Normal, eaCenter);

                                                    minXYZ = ProjectionUtils.PointProjectionOnPlane(crPl, minXYZ);
                                                    maxXYZ = ProjectionUtils.PointProjectionOnPlane(crPl, maxXYZ);

                                                    Line cl_1 = LineUtils.NewLineUnbound(minXYZ, planePerpendicularToFacesToSearchFor.XVec);
                                                    Line cl_2 = LineUtils.NewLineUnbound(minXYZ, planePerpendicularToFacesToSearchFor.YVec);
                                                    Line cl_3 = LineUtils.NewLineUnbound(maxXYZ, planePerpendicularToFacesToSearchFor.XVec);
                                                    Line cl_4 = LineUtils.NewLineUnbound(maxXYZ, planePerpendicularToFacesToSearchFor.YVec);

                                                    List<XYZ> intersectionPoints = new List<XYZ>();

                                                    intersectionPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(crossingLine, cl_1, null));
                                                    intersectionPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(crossingLine, cl_2, null));
                                                    intersectionPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(crossingLine, cl_3, null));
                                                    intersectionPoints.Add(IntersectionUtils.GetCurvesIntersectionPoint(crossingLine, cl_4, null));

                                                    // Null results, where a line gives no intersection
                                                    // with the crossing line, are discarded.
                                                    intersectionPoints.RemoveAll(x => x == null);

                                                    XYZ_ByDirectionComparer comparerByVector = new XYZ_ByDirectionComparer(fromCenterVector);

                                                    // Sorted by XYZ_ByDirectionComparer built on the
                                                    // normal, and the first point becomes the new
                                                    // center. When no intersection is found, the center
                                                    // stays as it was.
                                                    intersectionPoints.Sort(comparerByVector);

                                                    if (intersectionPoints.Count > 0)
                                                    {
                                                        eaCenter = intersectionPoints.First();
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }


                                            // Yields the cut type and an initial position from the
                                            // first face, the center plane and eaCenter.
                                            // DetermineCutPosition overwrites that position below.
                                            TypeOfCut cutType = FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out positionTypeToSet, out ttList, planeCrossingCutFacesInCenter, null, true, eaCenter, false);
                                            // A cut whose faces all have axis normals stays
                                            // Standart only when FaceParser also classifies it as
                                            // an Opening.
                                            if (subType == CutSubType.Standart)
                                            {
                                                if (cutType != TypeOfCut.Opening)
                                                {
                                                    subType = CutSubType.NonStantart;
                                                }
                                            }
                                            CutInfo ci = new CutInfo(TypeOfCut.Cut, positionTypeToSet, subType, cutType, TextNote.PositionType.None);

                                            // Replaces ci.Position with flags from three probes
                                            // along Pv.Left, Pv.Top and Pv.Front.
                                            DetermineCutPosition(planePerpendicularToFacesToSearchFor, eaCenter, planeCrossingCutFacesInCenter, tmpFacesInCutForMidlePointCalculation, ci);

                                            // Faces of cuts with three or more faces are removed
                                            // from this call's face list, so later start faces can
                                            // neither add them nor walk through them.
                                            if (facesInCut.Count >= 3)
                                            {
                                                allPlanarFaces.RemoveAll(x => facesInCut.Any(y => y.IsEqualTo(x, Doc)));
                                            }

                                            bool considerAsOpening = IsCutConsideredAsOpening(faceBegin, facesInCut, facesOnWhichSearchTerminated, isSlatwise, subType, ci);

                                            // The caller's alternative position is attached only
                                            // to cuts whose sub-type is exactly Opening.
                                            if (ci.SubTypeOfCut == TypeOfCut.Opening)
                                            {
                                                ci.OpeningAlternativePosition = OpeningAlternativePosition;
                                            }

                                            // Standart is produced only for three faces, or two
                                            // with STANDART_CUT_AND_FROM_TWO_FACES, so
                                            // facesInCut[1] exists here.
                                            if (subType == CutSubType.Standart)
                                            {
                                                StandartCut standartCut = new StandartCut(ci, facesInCut, faceBegin, facesInCut[1], isSlatwise);
                                                standartCut.CalculateDepth();
                                                standartCut.IsOpening = considerAsOpening;
                                                cutsList.Add(standartCut);
                                            }
                                            else
                                            {
                                                Cut cut = new Cut(ci, facesInCut, isSlatwise, false);
                                                cut.IsOpening = considerAsOpening;
                                                cutsList.Add(cut);

                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }


                }


            }
            catch
            {

            }

            /*************************************************************************************************************************************/

            return cutsList;
        }

        /// <summary>
        /// Returns only the slant flag from GetCutSubType, which is true when any face normal
        /// matches none of the six Pv directions.
        /// </summary>
        private bool IsCutSlantwise(List<FaceAndReference> facesInCut)
        {
            bool isSlatwise = false;
            GetCutSubType(Pv, facesInCut, this.Transformation, out isSlatwise);
            return isSlatwise;
        }


        /// <summary>
        /// True only for a non-slanted standard cut of three faces, or two with
        /// STANDART_CUT_AND_FROM_TWO_FACES, whose depth is at least IsOpeningifBiggerThan. For two
        /// faces the depth is the smaller of two measurements: one from the start face with
        /// facesInCut[1], one from the walk's first end face with facesInCut[0]. Example: 40 and 25
        /// against a threshold of 30 gives 25, so not an opening.
        /// </summary>
        private bool IsCutConsideredAsOpening(FaceAndReference tf, List<FaceAndReference> facesInCut, List<FaceAndReference> facesOnWhichSearchTerminated, bool isSlatwise, CutSubType subType, CutInfo ci)
        {
            bool result = false;
            if (!isSlatwise && subType == CutSubType.Standart)
            {
                if (facesInCut.Count == 3 || (facesInCut.Count == 2 && GLOBAL_DIMENSION_SETTINGS.STANDART_CUT_AND_FROM_TWO_FACES))
                {
                    StandartCut cu = new StandartCut(ci, facesInCut, tf, facesInCut[1], isSlatwise);
                    cu.CalculateDepth();
                   
                    if (facesInCut.Count == 2 && GLOBAL_DIMENSION_SETTINGS.STANDART_CUT_AND_FROM_TWO_FACES)
                    {
                        try
                        {
                            // If there is no second terminal face, the index throws, the catch
                            // keeps the first depth, and only that depth is compared.
                            StandartCut cu2 = new StandartCut(ci, facesInCut, facesOnWhichSearchTerminated[1], facesInCut[0], isSlatwise);
                            cu2.CalculateDepth();
                          
                            cu.Depth = Math.Min(cu.Depth, cu2.Depth);

                        }
                        catch
                        {

                        }

                    }

                    if (cu.Depth >= IsOpeningifBiggerThan)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the position from three probes, left, top and front, run in that order. Each
        /// probe first calls GetCutType with its last argument false and retries with true if that
        /// yields None. A non-None result is passed to FixPositionType with the axis's reference
        /// flag and ORed into Position. Example: left yields a flag, top yields None both times,
        /// front yields a flag; Position then carries flags from two probes only.
        /// </summary>
        private void DetermineCutPosition(Plane planePerpendicularToFacesToSearchFor, XYZ eaCenter, Plane planeCrossingCutFacesInCenter, List<FaceAndReference> tmpFacesInCutForMidlePointCalculation, CutInfo ci)
        {
            // Cleared first so the position set by the earlier GetCutType call in GetCuts does not
            // carry over.
            ci.Position = TextNote.PositionType.None;

            TextNote.PositionType newPosition = TextNote.PositionType.None;
            List<FaceAndReference> faces = new List<FaceAndReference>();

            FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out newPosition, out faces, planeCrossingCutFacesInCenter, Pv.Left, true, eaCenter, false);
            if (newPosition == TextNote.PositionType.None)
            {
                FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out newPosition, out faces, planeCrossingCutFacesInCenter, Pv.Left, true, eaCenter, true);
            }
            if (newPosition != TextNote.PositionType.None)
            {
                CutInfo.FixPositionType(ref newPosition, TextNote.PositionType.Left);
                ci.Position = ci.Position | newPosition;
            }

            FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out newPosition, out faces, planeCrossingCutFacesInCenter, Pv.Top, true, eaCenter, false);
            if (newPosition == TextNote.PositionType.None)
            {
                FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out newPosition, out faces, planeCrossingCutFacesInCenter, Pv.Top, true, eaCenter, true);
            }
            if (newPosition != TextNote.PositionType.None)
            {
                CutInfo.FixPositionType(ref newPosition, TextNote.PositionType.Top);
                ci.Position = ci.Position | newPosition;
            }

            FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out newPosition, out faces, planeCrossingCutFacesInCenter, Pv.Front, true, eaCenter, false);
            if (newPosition == TextNote.PositionType.None)
            {
                FaceParser.GetCutType(Elem, tmpFacesInCutForMidlePointCalculation, planePerpendicularToFacesToSearchFor, Transformation, GeometryOptions, out newPosition, out faces, planeCrossingCutFacesInCenter, Pv.Front, true, eaCenter, true);
            }
            if (newPosition != TextNote.PositionType.None)
            {
                CutInfo.FixPositionType(ref newPosition, TextNote.PositionType.Front);
                ci.Position = ci.Position | newPosition;
            }

        }



        /// <summary>
        /// Standart only for three faces, or two with STANDART_CUT_AND_FROM_TWO_FACES, whose
        /// normals all match one of the six pv vectors. Any other normal returns NonStantart with
        /// isSlatwise true. Other face counts return NonStantart and flag a slant when any normal
        /// is off-axis. Example: normals Top, Left, Bottom give Standart; four axis faces give
        /// NonStantart, not slanted; one face at 45 degrees gives NonStantart, slanted.
        /// </summary>
        public static CutSubType GetCutSubType(PositionVectors pv, List<FaceAndReference> faces, Transform t, out bool isSlatwise)
        {
            isSlatwise = false;
            CutSubType subType = CutSubType.NonStantart;

            try
            {
                if (faces.Count == 3 || (faces.Count == 2 && GLOBAL_DIMENSION_SETTINGS.STANDART_CUT_AND_FROM_TWO_FACES) )
                {
                    foreach (FaceAndReference face in faces)
                    {
                        XYZ normal = face.GetNormal();
                        if (normal.IsAlmostEqualTo(pv.Top) == false &&
                            normal.IsAlmostEqualTo(pv.Bottom) == false &&
                            normal.IsAlmostEqualTo(pv.Left) == false &&
                            normal.IsAlmostEqualTo(pv.Right) == false &&
                            normal.IsAlmostEqualTo(pv.Front) == false &&
                            normal.IsAlmostEqualTo(pv.Back) == false
                           )
                        {
                            isSlatwise = true;
                            return CutSubType.NonStantart;

                        }
                    }

                    return CutSubType.Standart;
                }

                // Reached only for other face counts, since the branch above returns in both of
                // its outcomes.
                foreach (FaceAndReference face in faces)
                {
                    XYZ normal = face.GetNormal();
                    if (normal.IsAlmostEqualTo(pv.Top) == false &&
                        normal.IsAlmostEqualTo(pv.Bottom) == false &&
                        normal.IsAlmostEqualTo(pv.Left) == false &&
                        normal.IsAlmostEqualTo(pv.Right) == false &&
                        normal.IsAlmostEqualTo(pv.Front) == false &&
                        normal.IsAlmostEqualTo(pv.Back) == false
                       )
                    {
                        isSlatwise = true;
                    }
                }

            }
            catch (Exception ex)
            {

            }

            // On an exception this returns NonStantart with whatever isSlatwise was set before the
            // failure.
            return subType;
        }

        /// <summary>
        /// With INCLUDE_ONLY_PLANARFACES_IN_CUTS set, only PlanarFace instances pass, and a null
        /// face fails the is test. Without it every face passes.
        /// </summary>
        private static bool IsFaceValidForInclude(Face f)
        {
            try
            {
                if (GLOBAL_DIMENSION_SETTINGS.INCLUDE_ONLY_PLANARFACES_IN_CUTS)
                {
                    return f is PlanarFace;
                }
                else
                {
                    return true;
                }

            }
            catch
            {

            }

            return true;
        }


        /// <summary>
        /// Keeps the first of each group of equal cuts. For each index from the end it looks for an
        /// earlier equal cut and removes the later one. Going backwards means a removal never
        /// shifts an index still to be compared. Example: [A, B, A'] with A' equal to A becomes [A,
        /// B]. A null list or document does nothing.
        /// </summary>
        public static void DistinctCuts(List<Cut> cutsLeftOpenings, Document doc)
        {
            try
            {
                if (cutsLeftOpenings != null && doc != null)
                {
                    for (int i = cutsLeftOpenings.Count - 1; i >= 1; i--)
                    {
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if (CutComparerEq.IsSame(cutsLeftOpenings[i], cutsLeftOpenings[j], doc))
                            {
                                cutsLeftOpenings.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns a plane with the given normal through the midpoint of the axis-aligned box
        /// around the faces' centers, or through the single center when there is one face. Example:
        /// centers (0,0,0), (2,0,4), (1,3,1) give box corners (0,0,0) and (2,3,4), so the midpoint
        /// is (1,1.5,2).
        /// </summary>
        public static Plane GetCenterPlaneOfFaces(List<FaceAndReference> facesInCut, XYZ normal)
        {
            try
            {
                List<XYZ> list = new List<XYZ>();
                foreach (FaceAndReference item in facesInCut)
                {
                    list.Add(FaceUtils.GetFaceCenter(item.Face, null));
                }
                if (list.Count != 1)
                {
                    // The Outline starts from the first two centers and grows with each further
                    // one. Its min and max corners bound all centers.
                    Outline ou = new Outline(list[0], list[1]);
                    for (int i = 2; i < list.Count; i++)
                    {
                        ou.AddPoint(list[i]);
                    }

                    XYZ min = ou.MinimumPoint;
                    XYZ max = ou.MaximumPoint;

                    XYZ midpoint = PointUtils.GetMiddlePoint(min, max);
                    return PlaneUtils.NewPlane(normal, midpoint);
                }
                return PlaneUtils.NewPlane(normal, list[0]);


            }
            catch
            {

            }
            // Reached when building the plane throws, for example with an empty face list, where
            // reading list[0] fails.
            return null;
        }

    }


}
