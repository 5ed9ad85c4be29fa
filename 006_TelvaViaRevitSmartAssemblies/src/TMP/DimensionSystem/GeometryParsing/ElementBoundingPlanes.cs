/*
 * Finds the six extreme planes of one element as seen in a view (left, right, top, bottom, front
 * and back) and the faces that lie on them, for use in dimensioning. The constructor collects the
 * element's faces through CopiedGeometryHelper into AllFaces. When cutting is enabled and allowed
 * for the element, it then cuts the largest solid with slabs at its front and back faces, records
 * the pieces in FrontCuttingPlanes and prunes AllFaces. GetBoundingPlanes then works one axis at a
 * time: it finds the two most distant points along the axis, takes a parallel face through each
 * point or else a plane through the point itself, and gathers the faces on that plane.
 * Transformation maps face-local coordinates into the coordinates those points use, so
 * ConvertEdgeP must be applied to a point before testing it against a face. Exceptions are
 * swallowed at each stage, which leaves planes or face lists null instead of throwing.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.WorkshopDrawings.TextNote;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// The constructor fills all state once. GetBoundingPlanes reads that state and does not
    /// collect the geometry again, but it does set Edge on some of the FaceAndReference objects.
    /// </summary>
    public class ElementBoundingPlanes : CutParserBase
    {
        /// <summary>
        /// Each face is kept in its local coordinates together with its transform. The list is null
        /// until GetViewFaces runs with a view, and Cut may remove entries from it.
        /// </summary>
        public List<FaceAndReference> AllFaces;
        public Element Elem;
        public Document Doc;
        public PositionVectors Pv;
        public CopiedGeometryHelper h;
        /// <summary>
        /// Stays null unless CopiedGeometryHelper.SM_USE_VIEW_Geometry is set, and Cut passes it to
        /// GetSolidsAndTransforms in either case.
        /// </summary>
        public Options GeometryOptions;
        /// <summary>
        /// Set only when CutSolids reaches its cut step; while it is null, ApplyFrontViewPlanes
        /// leaves the result unchanged.
        /// </summary>
        public CuttingPlanes FrontCuttingPlanes;
        private PositionVectors pvFront;
        private bool IsFloorLike;

        /// <summary>
        /// Starts as identity and is replaced by the helper's transform. It is reset to identity if
        /// that transform is null.
        /// </summary>
        public Transform Transformation = Transform.Identity;

        /// <summary>
        /// Doc comes from the element, or from the view when no element is given, so the element
        /// and the view cannot both be null. All face collection and cutting run inside this
        /// constructor.
        /// </summary>
        public ElementBoundingPlanes(Element el, View v, Transform assemblyTransform = null, bool ShowErrorIfNoSolid = false)
        {
            Elem = el;

            if (el != null)
            {
                Doc = el.Document;
            }
            else
            {
                Doc = v.Document;
            }

            Pv = new PositionVectors(assemblyTransform);

            GetViewFaces(v, ShowErrorIfNoSolid);
        }



        /// <summary>
        /// Returns null if anything outside the per-axis blocks throws. A failure inside one axis
        /// only leaves that axis's two planes null and its face lists unset.
        /// </summary>
        public ElementPlanes GetBoundingPlanes(out ElementBoundingFaces boundingFaces)
        {
            boundingFaces = new ElementBoundingFaces();

            ElementPlanes ep = null;
            try
            {

                var FrontFaces = GetFacesByDirection(Pv.Front);
                ElementSidePlane frontPlane = null, backPlane = null;
                Plane leftPlaneMain = PlaneUtils.NewPlane(Pv.Left, XYZ.Zero), topPlaneMain = PlaneUtils.NewPlane(Pv.Top, XYZ.Zero), topPlaneReal = PlaneUtils.NewPlane(Pv.Top, XYZ.Zero);

                // This plane has normal Pv.Front despite its name. The front/back RemoveAll calls
                // below therefore drop candidate faces whose normal lies in this plane, that is,
                // faces perpendicular to Pv.Front.
                topPlaneMain = PlaneUtils.NewPlane(Pv.Front, XYZ.Zero);

                try
                {
                    // mdp0 serves as the back extreme and mdp1 as the front extreme. Both points
                    // come in transformed coordinates, which is why ConvertEdgeP is applied before
                    // IsPointOnFace.
                    Edges.EdgeUtilities.GetMostDistantPointsByDirection(Doc, AllFaces, Pv.Front, Transformation, out PointAndItem mdp0, out PointAndItem mdp1);
                    var FrontFaceMostFarToBack = FrontFaces.Find(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp0.Point)));
                    var FrontFaceMostFarToFront = FrontFaces.Find(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp1.Point)));

                    if (FrontFaceMostFarToBack != null)
                    {
                        var p = FrontFaceMostFarToBack.GetOrigin();
                        backPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Back, p), false);
                        // Keeps every front- or back-facing face whose origin lies within 0.01
                        // model units of the back plane, so several coplanar faces are all
                        // collected.
                        boundingFaces.BackFaces = FrontFaces.FindAll(x => ProjectionUtils.PointProjectionOnPlane(backPlane.Plane, x.GetOrigin()).DistanceTo(x.GetOrigin()) < 0.01);
                    }
                    else
                        if (mdp0 != null)
                    {
                        // Fallback for when no parallel face contains the extreme point. The plane
                        // passes through the point itself and is built with the flag set to true.
                        // The faces are all faces that touch the point, and each one is tagged
                        // with the point as its Edge.
                        backPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Back, mdp0.Point), true);
                        boundingFaces.BackFaces = AllFaces.FindAll(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp0.Point)));
                        boundingFaces.BackFaces.ForEach(x => x.Edge = mdp0);
                        boundingFaces.BackFaces.RemoveAll(x => x.GetNormal().GetVectorOnPlane(topPlaneMain).IsAlmostEqualTo(x.GetNormal()));
                    }


                    if (FrontFaceMostFarToFront != null)
                    {
                        var p = FrontFaceMostFarToFront.GetOrigin();
                        frontPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Front, p), false);
                        boundingFaces.FrontFaces = FrontFaces.FindAll(x => ProjectionUtils.PointProjectionOnPlane(frontPlane.Plane, x.GetOrigin()).DistanceTo(x.GetOrigin()) < 0.01);
                    }
                    else
                          if (mdp1 != null)
                    {
                        frontPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Front, mdp1.Point), true);
                        boundingFaces.FrontFaces = AllFaces.FindAll(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp1.Point)));
                        boundingFaces.FrontFaces.ForEach(x => x.Edge = mdp1);
                        boundingFaces.FrontFaces.RemoveAll(x => x.GetNormal().GetVectorOnPlane(topPlaneMain).IsAlmostEqualTo(x.GetNormal()));
                    }
                }
                catch { }




                // Same procedure along Pv.Top, with mdp0 giving the bottom and mdp1 the top. The
                // filter plane here is topPlaneReal, whose normal is Pv.Top.
                var TopFaces = GetFacesByDirection(Pv.Top);
                ElementSidePlane topPlane = null, bottomPlane = null;
                try
                {
                    Edges.EdgeUtilities.GetMostDistantPointsByDirection(Doc, AllFaces, Pv.Top, Transformation, out PointAndItem mdp0, out PointAndItem mdp1);
                    var FrontFaceMostFarToBottom = TopFaces.Find(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp0.Point)));
                    var FrontFaceMostFarToTop = TopFaces.Find(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp1.Point)));


                    if (FrontFaceMostFarToBottom != null)
                    {
                        var p = FrontFaceMostFarToBottom.GetOrigin();
                        bottomPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Bottom, p), false);
                        boundingFaces.BottomFaces = TopFaces.FindAll(x => ProjectionUtils.PointProjectionOnPlane(bottomPlane.Plane, x.GetOrigin()).DistanceTo(x.GetOrigin()) < 0.01);
                    }
                    else
                        if (mdp0 != null)
                    {
                        bottomPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Bottom, mdp0.Point), true);
                        boundingFaces.BottomFaces = AllFaces.FindAll(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp0.Point)));
                        boundingFaces.BottomFaces.ForEach(x => x.Edge = mdp0);
                        boundingFaces.BottomFaces.RemoveAll(x => x.GetNormal().GetVectorOnPlane(topPlaneReal).IsAlmostEqualTo(x.GetNormal()));
                    }


                    if (FrontFaceMostFarToTop != null)
                    {
                        var p = FrontFaceMostFarToTop.GetOrigin();
                        topPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Top, p), false);
                        boundingFaces.TopFaces = TopFaces.FindAll(x => ProjectionUtils.PointProjectionOnPlane(topPlane.Plane, x.GetOrigin()).DistanceTo(x.GetOrigin()) < 0.01);
                    }
                    else
                        if (mdp1 != null)
                    {
                        topPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Top, mdp1.Point), true);
                        boundingFaces.TopFaces = AllFaces.FindAll(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp1.Point)));
                        boundingFaces.TopFaces.ForEach(x => x.Edge = mdp1);
                        boundingFaces.TopFaces.RemoveAll(x => x.GetNormal().GetVectorOnPlane(topPlaneReal).IsAlmostEqualTo(x.GetNormal()));
                    }
                }
                catch { }




                // Same procedure along Pv.Right, with mdp0 giving the left and mdp1 the right. The
                // fallback filter uses leftPlaneMain, whose normal is Pv.Left.
                var LeftRightFaces = GetFacesByDirection(Pv.Right);
                ElementSidePlane leftPlane = null, rightPlane = null;
                try
                {
                    Edges.EdgeUtilities.GetMostDistantPointsByDirection(Doc, AllFaces, Pv.Right, Transformation, out PointAndItem mdp0, out PointAndItem mdp1);
                    var FrontFaceMostFarToLeft = LeftRightFaces.Find(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp0.Point)));
                    var FrontFaceMostFarToRight = LeftRightFaces.Find(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp1.Point)));


                    if (FrontFaceMostFarToLeft != null)
                    {
                        var p = FrontFaceMostFarToLeft.GetOrigin();
                        leftPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Left, p), false);
                        boundingFaces.LeftFaces = LeftRightFaces.FindAll(x => ProjectionUtils.PointProjectionOnPlane(leftPlane.Plane, x.GetOrigin()).DistanceTo(x.GetOrigin()) < 0.01);
                    }
                    else
                        if (mdp0 != null)
                    {
                        leftPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Left, mdp0.Point), true);
                        boundingFaces.LeftFaces = AllFaces.FindAll(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp0.Point)));
                        boundingFaces.LeftFaces.ForEach(x => x.Edge = mdp0);
                        boundingFaces.LeftFaces.RemoveAll(x => x.GetNormal().GetVectorOnPlane(leftPlaneMain).IsAlmostEqualTo(x.GetNormal()));
                    }


                    if (FrontFaceMostFarToRight != null)
                    {
                        var p = FrontFaceMostFarToRight.GetOrigin();
                        rightPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Right, p), false);
                        boundingFaces.RightFaces = LeftRightFaces.FindAll(x => ProjectionUtils.PointProjectionOnPlane(rightPlane.Plane, x.GetOrigin()).DistanceTo(x.GetOrigin()) < 0.01);
                    }
                    else
                          if (mdp1 != null)
                    {
                        rightPlane = new ElementSidePlane(PlaneUtils.NewPlane(Pv.Right, mdp1.Point), true);
                        boundingFaces.RightFaces = AllFaces.FindAll(x => x.Face.IsPointOnFace(ConvertEdgeP(mdp1.Point)));
                        boundingFaces.RightFaces.ForEach(x => x.Edge = mdp1);
                        boundingFaces.RightFaces.RemoveAll(x => x.GetNormal().GetVectorOnPlane(leftPlaneMain).IsAlmostEqualTo(x.GetNormal()));
                    }
                }
                catch { }




                // Any side may still be null here if its axis failed. With cutting switched on,
                // the planes held by FrontCuttingPlanes are applied to the result.
                ep = new ElementPlanes(leftPlane, rightPlane, topPlane, bottomPlane, frontPlane, backPlane);
                if (IS_CUTTING_SOLIDS)
                {
                    ep = ApplyFrontViewPlanes(ep);
                }
            }
            catch { }

            return ep;
        }

        /// <summary>
        /// Modifies result in place through FrontCuttingPlanes and returns the same instance, even
        /// when that call throws.
        /// </summary>
        private ElementPlanes ApplyFrontViewPlanes(ElementPlanes result)
        {
            try
            {
                if (FrontCuttingPlanes != null)
                {
                    FrontCuttingPlanes.ApplyFrontViewPlanes(result);
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Takes faces whose normal lies along the axis in either sense, so front and back faces
        /// come back together. FacesUtilities then orders them along searchDirection and drops some
        /// of them by material.
        /// </summary>
        public List<FaceAndReference> GetFacesByDirection(XYZ searchDirection)
        {
            var searchDirectionNegate = searchDirection.Negate();
            var frontFaces = AllFaces.Where(face =>
            face.GetNormal().IsVectorsEqual(searchDirection) || face.GetNormal().IsVectorsEqual(searchDirectionNegate)).ToList();

            frontFaces = FacesUtilities.OrderFacesByDirection(Doc, frontFaces, searchDirection);
            frontFaces = FacesUtilities.FilterOutByMaterial(Elem, frontFaces);

            return frontFaces;
        }

        public List<FaceAndReference> GetFacesByDirectionSingleSide(XYZ searchDirection)
        {
            var frontFaces = AllFaces.Where(face =>
            false).ToList();

            frontFaces = FacesUtilities.OrderFacesByDirection(Doc, frontFaces, searchDirection);
            frontFaces = FacesUtilities.FilterOutByMaterial(Elem, frontFaces);

            return frontFaces;
        }

        /// <summary>
        /// Maps a point from transformed coordinates back into the faces' local coordinates;
        /// ConvertEdgePPP performs the opposite mapping.
        /// </summary>
        public XYZ ConvertEdgeP(XYZ p)
        {
            return this.Transformation.Inverse.OfPoint(p);
        }

        public XYZ ConvertEdgePPP(XYZ p)
        {
            return this.Transformation.OfPoint(p);
        }

        /// <summary>
        /// Fills AllFaces and Transformation, then runs the cut. With a null view nothing is filled
        /// and AllFaces stays null, so GetBoundingPlanes later returns null.
        /// </summary>
        public void GetViewFaces(View v, bool ShowErrorIfNoSolid = false)
        {

            try
            {

                if (CopiedGeometryHelper.SM_USE_VIEW_Geometry)
                {
                    GeometryOptions = new Options { ComputeReferences = true, View = v };
                }

                UIDocument uidoc = new UIDocument(Doc);
                uidoc.RefreshActiveView();

                bool useMaxVolumeWhenRetrievingSolids = GLOBAL_DIMENSION_SETTINGS.USE_SINGLE_SOLID_WITH_MAX_VOLUME;

                // The T4R_Solid configuration forces the single max-volume option off, whatever
                // the global setting says.
                if (GLOBAL_DIMENSION_SETTINGS.CurrentConfigIsT4R_Solid)
                {
                    useMaxVolumeWhenRetrievingSolids = false;
                }


                if (v != null)
                {
                    h = new CopiedGeometryHelper(Elem, v, false, useMaxVolumeWhenRetrievingSolids);
                    Transformation = h.T;

                    AllFaces = new List<FaceAndReference>();

                    // Per-face transforms from the helper take priority; without them, every face
                    // shares the helper's overall transform.
                    if (h.FacesAndTransforms.Any())
                    {
                        h.FacesAndTransforms.ForEach(x => AllFaces.Add(new FaceAndReference(x.Face, x.T)));
                    }
                    else
                    {
                        h.Faces.ForEach(x => AllFaces.Add(new FaceAndReference(x, Transformation)));
                    }


                    // Cutting comes after AllFaces is filled because Cut hands AllFaces to
                    // FrontCuttingPlanes and removes faces from it.
                    CutSolids(v);

                    if (Transformation == null)
                    {
                        Transformation = Transform.Identity;
                    }


                    // This check counts the faces that remain after cutting.
                    if (AllFaces.Count == 0 & ShowErrorIfNoSolid)
                    {
                        MessageBoxUtilities.ShowMessage1("Selected element - {0}; Id - {1} has no planar faces in geometry.\nDimension creation failed.",
                          MessageBoxIcon.Exclamation, true, false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs only when cutting is enabled and the element is allowed. It takes the largest face
        /// on each of the view's front and back sides and stops if they are the wrong way round.
        /// Otherwise it creates FrontCuttingPlanes before the two Cut calls, because both calls
        /// write into it.
        /// </summary>
        private void CutSolids(View v)
        {
            if (IS_CUTTING_SOLIDS)
            {
                try
                {
                    if (!AllowToCutSolids())
                    {
                        return;
                    }

                    pvFront = PositionVectors.GetForntViewPositionVectors(Pv, v.GetViewType());

                    IsFloorLike = IsElementFloorLike(Elem);

                    if (IsFloorLike)
                    {
                        // For floor-like elements the view vectors are rotated so that the front
                        // direction becomes the top.
                        pvFront = PositionVectors.RotateFrontToTop(pvFront);
                    }

                    var frontFaces = GetFacesByDirectionSingleSide(pvFront.Front);
                    var backFaces = GetFacesByDirectionSingleSide(pvFront.Back);

                    if (frontFaces.Count > 0 && backFaces.Count > 0)
                    {
                        var frontFace = frontFaces.OrderBy(x => x.Face.Area).Last();
                        var backFace = backFaces.OrderBy(x => x.Face.Area).Last();

                        // Stops when the vector from the front face to the back face points toward
                        // the front, meaning the two faces are swapped for this view.
                        if (VectorUtils.GetVector(frontFace.GetOrigin(), backFace.GetOrigin()).IsVectorPointingToSide(pvFront.Front))
                        {
                            return;
                        }

                        FrontCuttingPlanes = new CuttingPlanes(frontFace, backFace);
                        Cut(v, pvFront, frontFace, PositionType.Front);
                        Cut(v, pvFront, backFace, PositionType.Back);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// An element counts as floor-like when its plan footprint is larger than its largest
        /// vertical bounding-box side, which comes down to the shorter plan side exceeding the
        /// height. A 10×4×1 box gives 40 &gt; 10×1, so true; a 10×1×4 box gives 10 &gt; 40, so
        /// false. A missing bounding box throws, which yields false.
        /// </summary>
        private bool IsElementFloorLike(Element Elem)
        {
            try
            {
                var planeX = PlaneUtils.NewPlane(XYZ.BasisX, XYZ.Zero);
                var planeY = PlaneUtils.NewPlane(XYZ.BasisY, XYZ.Zero);

                var bb = BoundingBoxUtils.GetBoundingBox(Elem);
                var height = Math.Abs(bb.Min.Z - bb.Max.Z);

                // Projecting onto the plane with normal X sets X to zero, so lengthProjX is the Y
                // extent of the box and lengthProjY is its X extent.
                var p1 = ProjectionUtils.PointProjectionOnPlane(planeX, bb.Min);
                var p2 = ProjectionUtils.PointProjectionOnPlane(planeX, bb.Max);

                var p3 = ProjectionUtils.PointProjectionOnPlane(planeY, bb.Min);
                var p4 = ProjectionUtils.PointProjectionOnPlane(planeY, bb.Max);

                var lengthProjX = Math.Abs(p1.Y - p2.Y);
                var lengthProjY = Math.Abs(p3.X - p4.X);

                var areaProj = Math.Max(lengthProjX, lengthProjY) * height;

                if (lengthProjX * lengthProjY > areaProj)
                {
                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Subtracts a slab lying against the given face from the element's largest solid. It then
        /// reports the resulting pieces to FrontCuttingPlanes and removes matching faces from
        /// AllFaces.
        /// </summary>
        private void Cut(View v, PositionVectors pvFront, FaceAndReference mainFrontFace, PositionType position)
        {
            try
            {
                XYZ min = null, max = null;
                mainFrontFace.GetFaceMinMax(out min, out max);
                BoundingBoxUtils.FixBBoxMinMax(ref min, ref max);

                var vect = VectorUtils.GetVector(min, max);

                XYZ p1 = null, p2 = null, p3 = null, p4 = null;
                // Builds a 1000×1000 square in the view's top/right plane with one corner 100 left
                // of and 100 below the face centre. Around the centre, the square therefore spans
                // from -100 to +900 on both axes.
                p1 = mainFrontFace.T.OfPoint(mainFrontFace.Face.GetFaceCenter()) + pvFront.Left * 100 + pvFront.Bottom * 100;
                p2 = p1 + pvFront.Top * 1000;
                p3 = p2 + pvFront.Right * 1000;
                p4 = p3 + pvFront.Bottom * 1000;


                var Solids = new List<Tuple<Transform, Solid>>();
                Elem.GetSolidsAndTransforms(ref Solids, true, GeometryOptions);

                // Only the solid with the largest volume is cut. An empty solid list throws here,
                // and the cut is then skipped.
                var maxSolidAndT = Solids.OrderByDescending(x => x.Item2.Volume).First();
                IList<Curve> curves = new List<Curve>();

                // The square's corners are moved into that solid's local coordinates, because the
                // Boolean operation runs on the untransformed solid.
                p1 = maxSolidAndT.Item1.Inverse.OfPoint(p1);
                p2 = maxSolidAndT.Item1.Inverse.OfPoint(p2);
                p3 = maxSolidAndT.Item1.Inverse.OfPoint(p3);
                p4 = maxSolidAndT.Item1.Inverse.OfPoint(p4);

                curves.Add(LineUtils.NewLineBound(p1, p2));
                curves.Add(LineUtils.NewLineBound(p2, p3));
                curves.Add(LineUtils.NewLineBound(p3, p4));
                curves.Add(LineUtils.NewLineBound(p4, p1));

                CurveLoop loop = CurveLoop.Create(curves);
                XYZ normal = null;

                try
                {
                    // A non-planar face makes the cast null and this line throw, which leaves
                    // normal null so that the view's front or back vector is used instead.
                    normal = (mainFrontFace.Face as PlanarFace).FaceNormal;
                }
                catch
                {

                }

                if (normal == null)
                {
                    normal = pvFront.Front;

                    if (position == PositionType.Back)
                    {
                        normal = pvFront.Back;
                    }
                }

                // Extrudes the square 100 units along the normal to form the slab that is
                // subtracted from the solid.
                Solid extrusion = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, normal, 100);

                Solid slicedSolid = BooleanOperationsUtils.ExecuteBooleanOperation(maxSolidAndT.Item2, extrusion, BooleanOperationsType.Difference);
                // The separate volumes of the result go to FrontCuttingPlanes together with
                // AllFaces as it stands before the pruning below.
                FrontCuttingPlanes.AddCutedOutSolids(SolidUtils.SplitVolumes(slicedSolid), AllFaces, position, IsFloorLike, pvFront);

                var facesAfterCut = slicedSolid.GetSolidFaces();

                // Walks backwards so that RemoveAt does not shift the indices still to be visited.
                // A face is dropped when any face of the sliced solid matches it.
                for (int i = AllFaces.Count - 1; i >= 0; i--)
                {
                    FaceAndReference f = AllFaces[i];

                    if(facesAfterCut.Any(x => IsCutedFacesEqual(x, f.Face)) )
                    {
                        AllFaces.RemoveAt(i);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Allows only structural framing and generic models, and excludes framing placed by a
        /// curve. A null category throws, which returns false.
        /// </summary>
        private bool AllowToCutSolids()
        {
            try
            {
                if (Elem != null)
                {
                    if (Elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming ||
                         Elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                    {
                        if (Elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming && Elem.Location is LocationCurve)
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// A single global switch for both the cut in GetViewFaces and the use of
        /// FrontCuttingPlanes in GetBoundingPlanes.
        /// </summary>
        public static bool IS_CUTTING_SOLIDS = true;

        /// <summary>
        /// Any exception raised during the comparison counts as not equal.
        /// </summary>
        public static bool IsCutedFacesEqual(Face x, Face face)
        {
            try
            {
                return IsFacesEqual(x, face);
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Requires the same number of edge loops and a non-empty loop array, then compares only
        /// the first loop of each face: every edge of face's first loop must match some curve in
        /// f's first loop. Two 4-edge rectangles with the same corners match. The test is one-way,
        /// so extra curves in f's loop are not checked.
        /// </summary>
        public static bool IsFacesEqual(Face face, Face f)
        {
            if (face.EdgeLoops != null && f.EdgeLoops != null
                       && face.EdgeLoops.Size == f.EdgeLoops.Size && !face.EdgeLoops.IsEmpty)
            {
                var ea = face.EdgeLoops[0];
                var cv = f.EdgeLoops[0].GetEdgesAsCurves();

                for (int k = 0; k < ea.Size; k++)
                {
                    var curve = ea[k].AsCurve();

                    if (!cv.Any(x => IsCurvesEqual(curve, x)))
                    {
                        return false;
                    }
                }

                return true;
            }


            return false;
        }

        /// <summary>
        /// Compares endpoints only, in the same or reversed order and within IsAlmostEqualTo
        /// tolerance; the shape of the curve between its ends is not compared.
        /// </summary>
        private static bool IsCurvesEqual(Curve curve, Curve curve_2)
        {
            if( CurveUtils.GetEndPoint(curve, 0).IsAlmostEqualTo( CurveUtils.GetEndPoint(curve_2, 0)) &&
                CurveUtils.GetEndPoint(curve, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(curve_2, 1)) )
            {
                return true;
            }

            if (CurveUtils.GetEndPoint(curve, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(curve_2, 1)) &&
             CurveUtils.GetEndPoint(curve, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(curve_2, 0)))
            {
                return true;
            }

            return false;
        }
    }
}
