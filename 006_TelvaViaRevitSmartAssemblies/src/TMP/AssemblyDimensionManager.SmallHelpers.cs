using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.StorageClasses;
using TelvaVia.Geometry;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    /// <summary>ADM's own steps that its passes call between the kinds of dimensions.</summary>
    public partial class AssemblyDimensionManager
    {
        /// <summary>Re-reads the main element's copied geometry, so the next pass sees the document as it is now.</summary>
        private void Refresh()
        {
            _cp?.h?.Refresh();
        }

        /// <summary>A point of the copied geometry in the model (t maps it; no t leaves it as it is).</summary>
        private static XYZ ConvertEdgeP(XYZ point, Transform t)
        {
            return t == null || point == null ? point : t.OfPoint(point);
        }

        /// <summary>
        /// Ties each new dimension of the pair to one host side only: the last of the two host
        /// references is dropped (the dimension is made again without it) where more than two
        /// references remain.
        /// </summary>
        private static void RemoveOneReference(DimensionsPair pair, List<FaceAndReference> hostReferences)
        {
            var drop = hostReferences?.LastOrDefault()?.Reference;
            if (drop == null)
                return;
            foreach (var info in pair.TopOrLeftDimensions.Concat(pair.BottomOrRightDimensions).Where(x => x.Dimension != null))
            {
                var old = info.Dimension;
                var ra = new ReferenceArray();
                foreach (Reference r in old.References)
                    if (!r.EqualTo(drop))
                        ra.Append(r);
                if (ra.Size == old.References.Size || ra.Size < 2)
                    continue;
                var line = old.Curve as Line;
                var doc = old.Document;
                var made = doc.Create.NewDimension(old.View, line, ra, old.DimensionType);
                if (made == null)
                    continue;
                doc.Delete(old.Id);
                info.Dimension = made;
            }
        }

        private void CreateGravityPointHeightDimension(ViewSection view, List<Element> elements, Element mainElement, PositionVectors pv,
            List<FaceAndReference> priority, XYZ lineDirection, DimensionType dt, Line line01, Line line02,
            List<DimensionInfo> topOrLeft, List<DimensionInfo> bottomOrRight)
        {
            AddPair(GravityPointHeight(_cp.h, view, elements, mainElement, _cp.h.T, lineDirection, dt, priority, line01, line02, pv), topOrLeft, bottomOrRight);
        }

        private void CreateGridHeightDimension(ViewSection view, Element mainElement, PositionVectors pv, List<FaceAndReference> priority,
            XYZ lineDirection, DimensionType dt, Line line01, Line line02, List<DimensionInfo> topOrLeft, List<DimensionInfo> bottomOrRight)
        {
            AddPair(GridHeight(_cp.h, view, mainElement, _cp.h.T, lineDirection, dt, priority, line01, line02, pv), topOrLeft, bottomOrRight);
        }

        private void CreateGravityPointWidthDimension(ViewSection view, List<Element> elements, Element mainElement, PositionVectors pv,
            List<FaceAndReference> priority, XYZ lineDirection, DimensionType dt, Line topLine, Line bottomLine,
            List<DimensionInfo> top, List<DimensionInfo> bottom)
        {
            AddPair(GravityPointWidth(_cp.h, view, elements, mainElement, _cp.h.T, lineDirection, dt, priority, topLine, bottomLine, pv), top, bottom);
        }

        private void CreateGridWidthDimension(ViewSection view, Element mainElement, PositionVectors pv, List<FaceAndReference> priority,
            XYZ lineDirection, DimensionType dt, Line topLine, Line bottomLine, List<DimensionInfo> top, List<DimensionInfo> bottom)
        {
            AddPair(GridWidth(_cp.h, view, mainElement, _cp.h.T, lineDirection, dt, priority, topLine, bottomLine, pv), top, bottom);
        }

        private static void AddPair(DimensionsPair pair, List<DimensionInfo> topOrLeft, List<DimensionInfo> bottomOrRight)
        {
            topOrLeft.AddRange(pair.TopOrLeftDimensions);
            bottomOrRight.AddRange(pair.BottomOrRightDimensions);
        }

        /// <summary>
        /// The overall width from the outermost edge points along the view's right direction, on a
        /// line pushed from location1 along direction (the line is moved there).
        /// </summary>
        private List<Dimension> CreateDimensionsByEdges(ViewSection view, double distanceFromElementFactor, Transform t, List<Face> faces,
            DimensionType dt, XYZ location1, XYZ direction, ref Line line)
        {
            var result = new List<Dimension>();
            EdgeUtilities.GetMostDistantPointsByDirection(view.Document, faces, view.RightDirection, t, out PointAndItem first, out PointAndItem last, null, false);
            if (first?.Item == null || last?.Item == null)
                return result;
            var ra = new ReferenceArray();
            ra.Append(EndReference(first, t));
            ra.Append(EndReference(last, t));
            double offset = FrameDimensionConfigItem.GetDimensionDistanceFromFrame(view.Document, dt, view, line, ra, distanceFromElementFactor);
            line = LineUtils.NewLineUnbound(location1 + direction * offset, view.RightDirection);
            var d = dt == null ? view.Document.Create.NewDimension(view, line, ra) : view.Document.Create.NewDimension(view, line, ra, dt);
            if (d != null)
                result.Add(d);
            return result;
        }

        /// <summary>The reference of the edge's end point nearest the found point.</summary>
        private static Reference EndReference(PointAndItem p, Transform t)
        {
            var c = p.Item.AsCurve();
            int end = ConvertEdgeP(c.GetEndPoint(0), t).DistanceTo(ConvertEdgeP(p.Point, t)) <= ConvertEdgeP(c.GetEndPoint(1), t).DistanceTo(ConvertEdgeP(p.Point, t)) ? 0 : 1;
            return c.GetEndPointReference(end);
        }

        /// <summary>
        /// Tags the elements in the view (not those skipped as already tagged when onlyUntagged),
        /// with the tag head at the element's centre (atCentre) or its location, the head moved by
        /// offset when given; the tags made are added to the view's record when given.
        /// </summary>
        public static List<IndependentTag> CreateTags(Document doc, View view, TagMode mode, bool addLeader, TagOrientation orientation,
            List<Element> elements, bool onlyUntagged, XYZ offset, ViewTags record, bool atCentre, bool persistRecord)
        {
            var tags = new List<IndependentTag>();
            foreach (var e in elements)
            {
                if (onlyUntagged && new FilteredElementCollector(doc, view.Id).OfClass(typeof(IndependentTag)).Cast<IndependentTag>().Any(x => x.OwnerViewId == view.Id && x.TaggedLocalElementId == e.Id))
                    continue;
                var box = e.get_BoundingBox(null);
                XYZ head = !atCentre && e.Location is LocationPoint lp ? lp.Point
                    : !atCentre && e.Location is LocationCurve lc ? lc.Curve.Evaluate(0.5, true)
                    : box != null ? (box.Min + box.Max) / 2 : null;
                if (head == null)
                    continue;
                try
                {
                    var tag = IndependentTag.Create(doc, view.Id, new Reference(e), addLeader, mode, orientation, offset == null ? head : head + offset);
                    tags.Add(tag);
                    record?.TagInstances.Add(new ViewTagInstance(tag));
                }
                catch (Autodesk.Revit.Exceptions.ArgumentException)
                {
                }
            }
            if (persistRecord)
                record?.Persist(view, "AssemblyTags");
            return tags;
        }

        /// <summary>
        /// Dimensions the view's rebars (RebarDimensionManager) and puts each row into the rebar
        /// placeholder of its side (where there is none, after the side's rows).
        /// </summary>
        private void PlaceRebarDimensionsInPlaceholders(ViewSection view, List<DimensionInfo> widthDims, List<DimensionInfo> allWidthDimensionInfos,
            DimensionsPair heightDims, DimensionsPair allHeightDimensionInfos, Line topLine, Line bottomLine, Line leftLine, Line rightLine,
            List<FaceAndReference> widthRefs, List<FaceAndReference> heightRefs, DimensionType dt, List<Element> createdElements, List<Dimension> createdDimensions)
        {
            if (_rebars.Count + _rebarsInSystem.Count + _rebarContainers.Count == 0)
                return;
            var manager = new RebarDimensionManager(topLine, bottomLine, leftLine, rightLine, _ec.planes, _config.Settings.RebarSettings,
                heightRefs, widthRefs, dt, _config.Settings);
            manager.DimensionRebars(_rebarContainers, _rebars, _rebarsInSystem, view, out DimensionsPair width, out DimensionsPair height);
            Place(widthDims, width.TopOrLeftDimensions.Concat(width.BottomOrRightDimensions).ToList());
            Place(heightDims.TopOrLeftDimensions, height.TopOrLeftDimensions);
            Place(heightDims.BottomOrRightDimensions, height.BottomOrRightDimensions);
            createdElements.AddRange(manager.CreatedTextNotes);
            createdDimensions.AddRange(width.TopOrLeftDimensions.Concat(width.BottomOrRightDimensions)
                .Concat(height.TopOrLeftDimensions).Concat(height.BottomOrRightDimensions).Where(x => x.Dimension != null).Select(x => x.Dimension));
        }

        private static void Place(List<DimensionInfo> rows, List<DimensionInfo> rebarRows)
        {
            int at = rows.FindIndex(x => x.Dimension == null && x.DimensionType == DimensioningType.Rebar);
            if (at < 0)
            {
                rows.AddRange(rebarRows);
                return;
            }
            rows.RemoveAt(at);
            rows.InsertRange(at, rebarRows);
        }

        /// <summary>The tags the smart dimensions of the view's rows carry join the elements created.</summary>
        private static void AddSmartDimensionTagsToCreatedCollection(List<Element> createdElements, List<DimensionInfo> allWidthDimensionInfos,
            List<DimensionInfo> widthDims, DimensionsPair heightDims, DimensionsPair allHeightDimensionInfos)
        {
            createdElements.AddRange(allWidthDimensionInfos.Concat(widthDims)
                .Concat(heightDims.TopOrLeftDimensions).Concat(heightDims.BottomOrRightDimensions)
                .Concat(allHeightDimensionInfos.TopOrLeftDimensions).Concat(allHeightDimensionInfos.BottomOrRightDimensions)
                .Where(x => x.IsSmartDimensionsDimension && x.SmartDimensionsTag != null)
                .Select(x => (Element)x.SmartDimensionsTag).Distinct());
        }

        /// <summary>
        /// The element's side planes as the notes see them: a side with no plane takes the plane
        /// of the view's crop box on that side.
        /// </summary>
        private static ElementPlanes GetElementPlanes(ElementPlanes planes, List<DimensionInfo> widthDims, List<DimensionInfo> allWidthDimensionInfos,
            DimensionsPair heights, ViewSection view)
        {
            var result = new ElementPlanes(planes.Left, planes.Right, planes.Top, planes.Bottom, planes.Front, planes.Back);
            var box = view.CropBox;
            if (box == null)
                return result;
            var t = box.Transform ?? Transform.Identity;
            ElementSidePlane Crop(XYZ normal, XYZ point) => new ElementSidePlane(Plane.CreateByNormalAndOrigin(normal, t.OfPoint(point)), true);
            result.Top = result.Top?.Plane != null ? result.Top : Crop(view.UpDirection, box.Max);
            result.Bottom = result.Bottom?.Plane != null ? result.Bottom : Crop(view.UpDirection.Negate(), box.Min);
            result.Right = result.Right?.Plane != null ? result.Right : Crop(view.RightDirection, box.Max);
            result.Left = result.Left?.Plane != null ? result.Left : Crop(view.RightDirection.Negate(), box.Min);
            return result;
        }
    }
}
