/*
 * Builds the Revit dimensions for one side of an assembly section view by walking the list of
 * dimension descriptions in createdTopOrBottomDimensions and choosing a branch for each entry.
 * There are branches for openings and holes, cuts, rebar, hosted steel, hosted concrete, gravity
 * point, grid and total width. Each created dimension is wrapped in a DimensionInfo and added to
 * createdDimensions: to TopOrLeftDimensions when measureFromSide is 0, otherwise to
 * BottomOrRightDimensions. The ref parameters line and offset are shared across iterations.
 * Whenever the opening or cut branch measures, they are recomputed from the references gathered,
 * so later entries place their dimensions on the moved line. Refresh is called before the loop and
 * again after dimensions are created.
 */
using TelvaVia.ElementUtils;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.Geometry;
using TelvaVia.Repository;
using TelvaVia.Revit.Extentions;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Sp.Agent;
using System;
using System.Collections.Generic;
using System.Linq;
using Category = Autodesk.Revit.DB.Category;
using Dimension = Autodesk.Revit.DB.Dimension;
using DimensionType = Autodesk.Revit.DB.DimensionType;
using Document = Autodesk.Revit.DB.Document;
using Reference = Autodesk.Revit.DB.Reference;
using TextNote = TelvaVia.WorkshopDrawings.TextNote;
using Transaction = Autodesk.Revit.DB.Transaction;
using View = Autodesk.Revit.DB.View;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    public partial class AssemblyDimensionManager
    {

        /// <summary>
        /// Entries are handled in list order, and each entry goes to exactly one branch. The branch
        /// is chosen first by a non-empty OpeningsAndHoles list, then by a non-empty Cuts list, and
        /// only then by DimensionType. priority must hold at least one entry, because several
        /// branches call First and Last on it outside any try block. The caller receives the final
        /// line and offset through the ref parameters.
        /// </summary>
        private void OlderTopLeftMethod(CopiedGeometryHelper h, ViewSection view, List<Element> elements, Element mainElement,
            double distanceFromElementFactor,
      List<DimensionInfo> createdTopOrBottomDimensions, PositionVectors pv, int measureFromSide, DimensionsPair createdDimensions, XYZ pushVec, Autodesk.Revit.DB.Transform t, XYZ searchDirection, ref Line line, List<FaceAndReference> priority, List<PlanarFace> plannarFaces, DimensionType dt, ref double offset, XYZ endP)
        {
            // textPosition is used only by the cut branch. The opening and total-width branches
            // choose Above or Below directly from measureFromSide == 0.
            var textPosition = TextNote.PositionType.Above;
            if (measureFromSide == 1)
                textPosition = TextNote.PositionType.Below;

            // This runs once before the first dimension of the call is created. Further calls
            // follow each dimension creation in the opening and cut branches.
            Refresh();

            // These flags limit the hosted steel and hosted concrete branches to one run per call,
            // even when several entries carry those types.
            bool hostedSteelCreated = false;
            bool hostedConcreteCreated = false;
            // An entry with both openings and cuts is dimensioned only through its openings,
            // because that branch is tested first.
            foreach (var info in createdTopOrBottomDimensions)
            {
                if (info.OpeningsAndHoles != null && info.OpeningsAndHoles.Count > 0)
                {
                    // The reference chain starts with the first and last priority references, so
                    // the dimension spans those two faces with opening faces appended between them
                    // in the array.
                    var ra = new ReferenceArray();
                    ra.Append(priority.First().Reference);
                    ra.Append(priority.Last().Reference);
                    var facesToMeasure = new List<FaceAndReference>();
                    // Each opening is processed in its own try block. An exception skips the rest
                    // of that opening and moves on to the next.
                    foreach (var openingSideFace in info.OpeningsAndHoles)
                        try
                        {
                            if (openingSideFace != null)
                            {
                                // Keeps the non-null faces of the opening that the helper accepts
                                // for searchDirection, interpreted through the opening's own
                                // transform.
                                var facesForOpening =
                                    FaceUtils.FindPlannarFacesByDirection(mainElement.Document,
                                        openingSideFace.Faces.Where(x => x.Face != null).Select(x => x.Face).ToList(),
                                        searchDirection, openingSideFace.TransformOfaFcesElement);
                                // The helper is run again on SideFaces only when the main faces
                                // yield nothing and side faces exist.
                                if (facesForOpening.Count == 0 && openingSideFace.SideFaces != null)
                                    facesForOpening =
                                    FaceUtils.FindPlannarFacesByDirection(mainElement.Document,
                                        openingSideFace.SideFaces.Where(x => x.Face != null).Select(x => x.Face).ToList(),
                                        searchDirection, openingSideFace.TransformOfaFcesElement);
                                var boo = new OpeningHoleAndFaces(openingSideFace, null);
                                boo.Faces = new List<FaceAndReference>();
                                facesForOpening.ForEach(x =>
                                {
                                    facesToMeasure.Add(new FaceAndReference(x, openingSideFace.TransformOfaFcesElement));
                                });
                            }
                        }
                        catch { }
                    // Opening references are appended only after all openings are gathered, so
                    // they come after the two priority references in the array.
                    facesToMeasure.ForEach(x => { ra.Append(x.Reference); });
                    // The offset is derived from the current line and the final reference array.
                    // The line is then rebuilt as an unbound line through endP pushed by that
                    // offset along pushVec.
                    offset = FrameDimensionConfigItem.GetDimensionDistanceFromFrame(view.Document, dt, view, line, ra, distanceFromElementFactor);
                    line = LineUtils.NewLineUnbound(endP + pushVec * offset, searchDirection);
                    // && binds tighter than ||, so this reads as Size > 2 or (Size == 2 and the
                    // global exclude setting is off). If no opening faces were found, only the two
                    // priority references remain and Size is 2. That dimension just repeats the
                    // overall extent and is created only when exclusion is disabled.
                    if (ra.Size > 2 || ra.Size == 2 && !GLOBAL_DIMENSION_SETTINGS.EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT)
                    {
                        Dimension dim = null;
                        // With no dimension type given, the overload without a type is used.
                        if (dt == null)
                        {
                            dim = mainElement.Document.Create.NewDimension(view, line, ra);
                        }
                        else
                        {
                            dim = mainElement.Document.Create.NewDimension(view, line, ra, dt);
                        }

                        // The DimensionInfo keeps the entry's type and its full opening list. The
                        // text goes Above for side 0 and Below otherwise.
                        if (dim != null)
                        {
                            if (measureFromSide == 0)
                            {
                                createdDimensions.TopOrLeftDimensions.Add(new DimensionInfo(dim, info.DimensionType, info.OpeningsAndHoles, TextNote.PositionType.Above));
                            }
                            else
                            {
                                createdDimensions.BottomOrRightDimensions.Add(new DimensionInfo(dim, info.DimensionType, info.OpeningsAndHoles, TextNote.PositionType.Below));
                            }

                        }
                        Refresh();
                    }
                }
                else if (info.Cuts != null && info.Cuts.Count > 0)
                {
                    // Unlike the opening branch, this array starts empty. Every reference comes
                    // from the sorted cut faces and the slantwise references gathered below.
                    var ra = new ReferenceArray();
                    // import decides whether the entry's own cuts are measured. It is cleared for
                    // DoublePositionJoined entries, which measure cuts collected from _ec instead.
                    var import = true;
                    var facesToMeasure = new List<FaceAndReference>();
                    // This collects references returned by the slantwise helpers when non-standard
                    // cuts are joined, so they can be merged into the single dimension for this
                    // entry.
                    var btomizRefsForCentralLine = new List<FaceAndReference>();
                    if (info.DimensionType == DimensioningType.DoublePositionJoined)
                    {
                        import = false;
                        List<Cut> bottomOrTomCut = new List<Cut>();

                        // Only the position of the first cut picks the side. Top selects Above,
                        // and anything else selects Below. Candidates are then drawn from both
                        // _ec.CutsTop and _ec.CutsBottom through HasMoreThanOne with that
                        // position.
                        if (info.Cuts[0].Info.Position.Has(TextNote.PositionType.Top))
                        {
                            bottomOrTomCut = _ec.CutsTop.FindAll(x => x.Info.Position.HasMoreThanOne(TextNote.PositionType.Above));
                            bottomOrTomCut.AddRange(_ec.CutsBottom.FindAll(x => x.Info.Position.HasMoreThanOne(TextNote.PositionType.Above)));
                        }
                        else
                        {
                            bottomOrTomCut = _ec.CutsTop.FindAll(x => x.Info.Position.HasMoreThanOne(TextNote.PositionType.Below));
                            bottomOrTomCut.AddRange(_ec.CutsBottom.FindAll(x => x.Info.Position.HasMoreThanOne(TextNote.PositionType.Below)));
                        }


                        // Each candidate cut contributes the faces the helper accepts for
                        // searchDirection, using the transform stored on its first face. An
                        // exception skips that cut.
                        foreach (var mainCut in bottomOrTomCut)
                            try
                            {
                                if (mainCut != null)
                                    if (mainCut.FacesInCut.Count > 0)
                                        FacesUtilities.FindPlannarFacesByDirection(mainElement.Document, mainCut.FacesInCut, searchDirection, mainCut.FacesInCut[0].T).ForEach(x =>
                                         {
                                             facesToMeasure.Add(x);
                                         });
                            }
                            catch
                            {
                            }
                        // If no joined cuts were found, import is turned back on so the entry
                        // falls back to measuring its own cuts.
                        if (bottomOrTomCut.Count == 0)
                        {
                            import = true;
                        }
                    }
                    // The entry's own cuts are measured for every type except
                    // DoublePositionJoined, and for that type only after the fallback above.
                    if (info.DimensionType != DimensioningType.DoublePositionJoined || import)
                        foreach (var cut in info.Cuts)
                            try
                            {
                                // Cuts with no faces are skipped. Any exception inside one cut
                                // drops that cut and continues with the next.
                                if (cut != null && cut.FacesInCut.Count > 0)
                                {
                                    var faces = FacesUtilities.FindPlannarFacesByDirection(mainElement.Document, cut.FacesInCut, searchDirection, cut.FacesInCut[0].T);
                                    // Cuts that are not IsSlatWise add their faces straight into
                                    // the shared dimension for this entry.
                                    if (cut.IsSlatWise == false)
                                    {
                                        faces.ForEach(x =>
                                        {
                                            facesToMeasure.Add(x);
                                        });
                                    }
                                    else
                                    {
                                        // The slantwise helpers receive the view's right
                                        // direction, reversed when measuring from side 1.
                                        var dir = view.RightDirection;
                                        if (measureFromSide == 1)
                                        {
                                            dir = view.RightDirection.Negate();
                                        }
                                        // When non-standard cuts are joined, the slantwise helpers
                                        // return references instead of creating dimensions. Those
                                        // references are merged into the entry's shared dimension
                                        // below.
                                        if (_config.Settings.JoinNonStandartCuts)
                                        {
                                            var res = new List<FaceAndReference>();
                                            // OnlyTotalNonStandardCut switches to the Total
                                            // helper. It takes a list of flag-and-faces tuples,
                                            // here a single tuple flagged true that holds all of
                                            // the cut's faces.
                                            if (!_config.Settings.OnlyTotalNonStandardCut)
                                            {
                                                EdgeDimensions.SlantwiseWidthRA(out res,
                                                    view,
                                                    cut.FacesInCut[0].T,
                                                    mainElement,
                                                    line,
                                                    cut.FacesInCut.Select(x => x.Face).ToList(),
                                                    searchDirection,
                                                    dir, priority, false, "");
                                            }
                                            else
                                            {
                                                var faces2 = new List<Tuple<bool, List<Autodesk.Revit.DB.Face>>>();
                                                faces2.Add(
                                                    new Tuple<bool, List<Autodesk.Revit.DB.Face>>(
                                                    true,
                                                    cut.FacesInCut.Select(x => x.Face).ToList()));
                                                EdgeDimensions.SlantwiseWidthRATotal(out res,
                                                view,
                                                cut.FacesInCut[0].T,
                                                mainElement,
                                                line,
                                                faces2,
                                                searchDirection,
                                                dir, priority, false, "");
                                            }
                                            // Only non-empty results are kept, so a cut yielding
                                            // nothing does not affect the merge condition below.
                                            if (!CollectionUtils.IsNullOrEmptyIList(res))
                                                btomizRefsForCentralLine.AddRange(res);
                                        }
                                        else
                                        {
                                            // Without joining, each slantwise cut gets its own
                                            // dimension right away, built with dt from the same
                                            // helpers in their dimension-returning form.
                                            Dimension dim = null;
                                            if (!_config.Settings.OnlyTotalNonStandardCut)
                                            {
                                                dim = EdgeDimensions.SlantwiseWidth(
                                                     view,
                                                     cut.FacesInCut[0].T,
                                                     mainElement,
                                                     line,
                                                     cut.FacesInCut.Select(x => x.Face).ToList(),
                                                     searchDirection,
                                                     dir, priority,
                                                     dt);
                                            }
                                            else
                                            {
                                                var faces2 = new List<Tuple<bool, List<Autodesk.Revit.DB.Face>>>();
                                                faces2.Add(
                                                    new Tuple<bool, List<Autodesk.Revit.DB.Face>>(
                                                    true,
                                                    cut.FacesInCut.Select(x => x.Face).ToList()));
                                                dim = EdgeDimensions.SlantwiseWidthTotal(
                                                    view,
                                                    cut.FacesInCut[0].T,
                                                    mainElement,
                                                    line,
                                                    faces2,
                                                    searchDirection,
                                                    dir, priority,
                                                    dt);
                                            }
                                            if (dim != null)
                                            {
                                                // The separate dimension is recorded with the cut's
                                                // own dimensioning type and a list holding only that
                                                // cut, not the entry's type or full cut list.
                                                var dimt = cut.GetDimensioningType();

                                                if (measureFromSide == 0)
                                                {
                                                    createdDimensions.TopOrLeftDimensions.Add(new DimensionInfo(dim, dimt, new List<Cut>() { cut }, textPosition));
                                                }
                                                else
                                                {
                                                    createdDimensions.BottomOrRightDimensions.Add(new DimensionInfo(dim, dimt, new List<Cut>() { cut }, textPosition));
                                                }
                                            }
                                            // This runs after every attempt on a separate
                                            // slantwise dimension, including attempts that return
                                            // null.
                                            Refresh();
                                        }
                                    }

                                }
                            }
                            catch
                            {
                            }
                    // The shared dimension is attempted when there are plain faces, joined
                    // slantwise references, or no faces at all while the first cut is not
                    // IsSlatWise. In that last case the array stays empty, so the size check below
                    // creates nothing. However, offset and line are still recomputed from it.
                    if (facesToMeasure.Count > 0 || btomizRefsForCentralLine != null && btomizRefsForCentralLine.Count > 0 || facesToMeasure.Count == 0 && info.Cuts.Count > 0 && info.Cuts[0].IsSlatWise == false)
                    {
                        // Slantwise references are merged before sorting, so they end up ordered
                        // together with the plain faces.
                        facesToMeasure.AddRange(btomizRefsForCentralLine);
                        // The order of references in the array comes entirely from this sorter,
                        // which works from the document, searchDirection and priority.
                        var sorter = new TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.FaceSortComaparer(facesToMeasure);
                        sorter.Sort(
                            mainElement.Document,
                            searchDirection,
                            priority).ForEach(x =>
                            {
                                ra.Append(x.Reference);
                            });
                        // This follows the same placement rule as the opening branch. A created
                        // dimension moves the ref line outward for every later entry.
                        offset = FrameDimensionConfigItem.GetDimensionDistanceFromFrame(view.Document, dt, view, line, ra, distanceFromElementFactor);
                        line = LineUtils.NewLineUnbound(endP + pushVec * offset, searchDirection);
                        // This uses the same rule as for openings: two references are dimensioned
                        // only when the global setting does not exclude dimensions equal to the
                        // overall extent.
                        if (ra.Size > 2 || ra.Size == 2 && !GLOBAL_DIMENSION_SETTINGS.EXCLUDE_DIMESIONS_EQUAL_TO_GABARIT)
                        {
                            Dimension dim = null;
                            if (dt == null)
                            {
                                dim = mainElement.Document.Create.NewDimension(view, line, ra);
                            }
                            else
                            {
                                dim = mainElement.Document.Create.NewDimension(view, line, ra, dt);
                            }

                            // The shared dimension is recorded with the entry's type and its full
                            // cut list, using the side-dependent textPosition.
                            if (dim != null)
                            {
                                if (measureFromSide == 0)
                                {
                                    createdDimensions.TopOrLeftDimensions.Add(new DimensionInfo(dim, info.DimensionType, info.Cuts, textPosition));
                                }
                                else
                                {
                                    createdDimensions.BottomOrRightDimensions.Add(new DimensionInfo(dim, info.DimensionType, info.Cuts, textPosition));
                                }

                            }
                            Refresh();
                        }
                    }
                }
                else if (info.DimensionType == DimensioningType.Rebar)
                {
                    // Rebar produces no dimension here. A placeholder DimensionInfo with a null
                    // dimension and 0 is added to both lists, whatever the value of
                    // measureFromSide.
                    createdDimensions.TopOrLeftDimensions.Add(new DimensionInfo(null, DimensioningType.Rebar, 0));
                    createdDimensions.BottomOrRightDimensions.Add(new DimensionInfo(null, DimensioningType.Rebar, 0));
                }
                else if (info.DimensionType == DimensioningType.HostedDetailsSteel)
                {
                    // The flag is set before the try block, so a failure still prevents a second
                    // attempt for later hosted steel entries.
                    if (!hostedSteelCreated)
                    {
                        hostedSteelCreated = true;
                        try
                        {
                            var faces = new List<FaceAndReference>();
                            // Only the first and last priority faces are passed as host
                            // references. The same list is later handed to RemoveOneReference.
                            faces.Add(priority.First());
                            faces.Add(priority.Last());
                            DimensionsPair dim = CastInsDetailSectionHeight(
                                h,
                                view,
                                elements,
                                mainElement,
                                t,
                                searchDirection,
                                dt,
                                line,
                                faces,
                                pv,
                                visibilityFilter: _visibilityFilterForHostedSteel,
                                mt: Autodesk.Revit.DB.Structure.StructuralMaterialType.Steel,
                                measureLeft: measureFromSide == 0);
                            // The priority lookup sits inside the try block. Any exception from
                            // here on, including from the lookup, drops the hosted steel results
                            // for the whole call.
                            if (GetPriority().FirstOrDefault(x => x.Item == DimensionableItemType.HostedConstructionSteelElements_Steel).CreateDimensionWithSingleHostSideReference)
                            {
                                RemoveOneReference(dim, faces);

                            }
                            // Both result lists are appended without checking measureFromSide. The
                            // side was already passed to the helper through measureLeft.
                            createdDimensions.TopOrLeftDimensions.AddRange(dim.TopOrLeftDimensions);
                            createdDimensions.BottomOrRightDimensions.AddRange(dim.BottomOrRightDimensions);
                        }
                        catch { }
                    }
                }
                else if (info.DimensionType == DimensioningType.HostedMassesConrete)
                {
                    // As with steel, the flag is set before the attempt, so concrete is tried only
                    // once per call.
                    if (!hostedConcreteCreated)
                    {
                        hostedConcreteCreated = true;
                        try
                        {
                            var faces = new List<FaceAndReference>();
                            faces.Add(priority.First());
                            faces.Add(priority.Last());
                            // This is the same call as the steel branch, but with the concrete
                            // visibility filter and the concrete structural material type.
                            DimensionsPair dim = CastInsDetailSectionHeight(
                                h,
                                view,
                                elements,
                                mainElement,
                                t,
                                searchDirection,
                                dt,
                                line,
                                faces,
                                pv,
                                visibilityFilter: _visibilityFilterForHostedConcrete,
                                mt: Autodesk.Revit.DB.Structure.StructuralMaterialType.Concrete,
                                measureLeft: measureFromSide == 0);
                            // The single-host-side option is read from the concrete priority
                            // entry. When it is set, one host reference is removed from the
                            // created dimensions.
                            if (GetPriority().FirstOrDefault(x => x.Item == DimensionableItemType.HostedConstructionSteelElements_Concrete).CreateDimensionWithSingleHostSideReference)
                            {
                                RemoveOneReference(dim, faces);

                            }
                            // Both lists are appended as returned, with the side already handled
                            // through measureLeft.
                            createdDimensions.TopOrLeftDimensions.AddRange(dim.TopOrLeftDimensions);
                            createdDimensions.BottomOrRightDimensions.AddRange(dim.BottomOrRightDimensions);
                        }
                        catch { }
                    }
                }
                else if (info.DimensionType == DimensioningType.GravityPoint)
                {
                    // The current line is passed in both line positions, along with both result
                    // lists. Where each dimension lands is left to the helper. This call is not
                    // wrapped in a try block.
                    CreateGravityPointHeightDimension(view, elements, mainElement, pv,
                       priority, searchDirection, dt, line, line,
                       createdDimensions.TopOrLeftDimensions, createdDimensions.BottomOrRightDimensions);
                }
                else if (info.DimensionType == DimensioningType.Grid)
                {
                    // Grid dimensions follow the same pattern as the gravity point, without the
                    // elements list and without a try block.
                    CreateGridHeightDimension(view, mainElement, pv,
                       priority, searchDirection, dt, line, line,
                       createdDimensions.TopOrLeftDimensions, createdDimensions.BottomOrRightDimensions);
                }
                else if (info.DimensionType == DimensioningType.TotalWidth)
                {
                    // Total width uses the current line as it is, which may already have been
                    // moved by earlier opening or cut entries. It does not update line or offset.
                    try
                    {
                        var ra = new ReferenceArray();
                        ra.Append(priority.First().Reference);
                        ra.Append(priority.Last().Reference);
                        // The dimension type comes from the total-dimension setting rather than
                        // dt. When that yields null, the untyped overload is used.
                        var ed = _settings.TotalDimensionType.GetDimensionType(view.Document);
                        Dimension dim = null;
                        if (ed == null)
                        {
                            dim = mainElement.Document.Create.NewDimension(view, line, ra);
                        }
                        else
                        {
                            dim = mainElement.Document.Create.NewDimension(view, line, ra, ed);
                        }
                        if (dim != null)
                        {
                            if (measureFromSide == 0)
                            {
                                // The created dimension is recorded as TotalHeight with the main
                                // element as its only item. The text goes Above for side 0 and
                                // Below otherwise.
                                createdDimensions.TopOrLeftDimensions.Add(new DimensionInfo(dim, DimensioningType.TotalHeight, new List<Element>() { mainElement }, TextNote.PositionType.Above));
                            }
                            else
                            {
                                createdDimensions.BottomOrRightDimensions.Add(new DimensionInfo(dim, DimensioningType.TotalHeight, new List<Element>() { mainElement }, TextNote.PositionType.Below));
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
