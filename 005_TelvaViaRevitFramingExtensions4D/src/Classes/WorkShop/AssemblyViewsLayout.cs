using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public static class ViewSectionRotationExtensions
    {
        public static bool IsSomeKindOfRotation(this ViewSectionRotation rotation)
        {
            return rotation != ViewSectionRotation.None;
        }
    }

    /// <summary>Which way an assembly view is turned: its configuration item says.</summary>
    public static class AssemblyViewRotater
    {
        public static ViewSectionRotation PickRotationType(AssemblyViewConfigItem item, AssemblyViewConfig config)
        {
            return item?.Rotation ?? ViewSectionRotation.None;
        }
    }

    /// <summary>The turn of a section view in its own plane, about its view direction.</summary>
    public class ViewSectionRotater
    {
        public Transform GeSectionViewRotateTransform(ViewSection view, ViewSectionRotation rotation)
        {
            double angle = rotation == ViewSectionRotation.Clockwise ? -Math.PI / 2
                : rotation == ViewSectionRotation.CounterClockwise ? Math.PI / 2
                : rotation == ViewSectionRotation.UpsideDown ? Math.PI : 0;
            return Transform.CreateRotation(XYZ.BasisZ, angle);
        }
    }

    /// <summary>The role an assembly view was made for, as kept on the view (its "Assembly View Type").</summary>
    public class AssemblyViewInfo
    {
        public RevitAssemblyViewType ViewType { get; set; }

        /// <summary>Null for a view that keeps no role.</summary>
        public static AssemblyViewInfo GetPersisted(View view)
        {
            var type = view.GetViewType();
            return type == RevitAssemblyViewType.Nothing ? null : new AssemblyViewInfo { ViewType = type };
        }
    }

    /// <summary>Assembly views do not show the section markers of the assembly's other views.</summary>
    public static class ViewSectionHidingUtils
    {
        public static void HideViewsInViews(List<View> views, AssemblyViewConfig config)
        {
            var sections = views.OfType<ViewSection>().ToList();
            foreach (var view in views.Where(v => !(v is ViewSheet)))
            {
                var others = sections.Where(s => s.Id != view.Id).Select(s => s.Id).ToList();
                if (others.Count > 0)
                    view.HideElements(others);
            }
        }
    }

    /// <summary>Crop boxes sized from what a view shows, in the view's own frame.</summary>
    internal static class CropBoxes
    {
        public static IEnumerable<XYZ> DimensionPoints(Document doc, View view)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Dimension)).Cast<Dimension>().Where(d => d.OwnerViewId == view.Id && d.Curve != null)
                .SelectMany(d => d.Curve.IsBound ? new[] { d.Curve.GetEndPoint(0), d.Curve.GetEndPoint(1) } : new[] { ((Line)d.Curve).Origin });
        }

        public static IEnumerable<XYZ> Corners(BoundingBoxXYZ box)
        {
            for (int i = 0; i < 8; i++)
                yield return new XYZ((i & 1) == 0 ? box.Min.X : box.Max.X, (i & 2) == 0 ? box.Min.Y : box.Max.Y, (i & 4) == 0 ? box.Min.Z : box.Max.Z);
        }

        /// <summary>The crop box grown (in its plane) to hold the model points.</summary>
        public static void Grow(View view, IEnumerable<XYZ> points)
        {
            var box = view.CropBox;
            if (box == null)
                return;
            var inverse = (box.Transform ?? Transform.Identity).Inverse;
            var local = points.Select(inverse.OfPoint).ToList();
            if (local.Count == 0)
                return;
            box.Min = new XYZ(Math.Min(box.Min.X, local.Min(p => p.X)), Math.Min(box.Min.Y, local.Min(p => p.Y)), box.Min.Z);
            box.Max = new XYZ(Math.Max(box.Max.X, local.Max(p => p.X)), Math.Max(box.Max.Y, local.Max(p => p.Y)), box.Max.Z);
            view.CropBox = box;
        }
    }

    /// <summary>The assembly views' crop boxes take in the dimensions placed in them.</summary>
    public static class ShirnkExtendViewers
    {
        public static void ExtendCropViews(Document doc, List<View> views, AssemblyViewConfig config)
        {
            foreach (var view in views.Where(v => !(v is ViewSheet)))
                CropBoxes.Grow(view, CropBoxes.DimensionPoints(doc, view));
        }
    }

    /// <summary>
    /// The section views' crop boxes fitted to the assembly's members, reaching halfway to the
    /// first dimension beyond them.
    /// </summary>
    public class ShirnkViewers
    {
        private readonly AssemblyInstance _assembly;

        public ShirnkViewers(AssemblyInstance assembly)
        {
            _assembly = assembly;
        }

        public void ShrinkExtendViewersToMiddleBetweenAssemblieAndFirstDimension(Document doc, List<View> views, AssemblyViewConfig config)
        {
            var members = _assembly.GetMemberIds().Select(doc.GetElement).Select(e => e?.get_BoundingBox(null)).Where(b => b != null).ToList();
            if (members.Count == 0)
                return;
            var memberPoints = members.SelectMany(CropBoxes.Corners).ToList();
            foreach (var view in views.OfType<ViewSection>().Where(v => v.CropBox != null))
            {
                var inverse = (view.CropBox.Transform ?? Transform.Identity).Inverse;
                var local = memberPoints.Select(inverse.OfPoint).ToList();
                double minX = local.Min(p => p.X), maxX = local.Max(p => p.X), minY = local.Min(p => p.Y), maxY = local.Max(p => p.Y);
                var dims = CropBoxes.DimensionPoints(doc, view).Select(inverse.OfPoint).ToList();
                double Half(IEnumerable<double> beyond, double edge, double sign) =>
                    beyond.Any() ? sign * beyond.Select(v => Math.Abs(v - edge)).Min() / 2 : 0;
                var box = view.CropBox;
                box.Min = new XYZ(minX + Half(dims.Where(p => p.X < minX).Select(p => p.X), minX, -1), minY + Half(dims.Where(p => p.Y < minY).Select(p => p.Y), minY, -1), box.Min.Z);
                box.Max = new XYZ(maxX + Half(dims.Where(p => p.X > maxX).Select(p => p.X), maxX, 1), maxY + Half(dims.Where(p => p.Y > maxY).Select(p => p.Y), maxY, 1), box.Max.Z);
                view.CropBox = box;
            }
        }
    }

    /// <summary>
    /// The side section views stand halfway between the element's side and the front view's
    /// first dimension beyond that side.
    /// </summary>
    public class MoveViewersToMidleBwteenElementAndFirstDimension
    {
        private readonly Document _doc;
        private readonly SixBoundingPlanes _planes;
        private readonly AssemblyViewConfig _config;

        public MoveViewersToMidleBwteenElementAndFirstDimension(Document doc, SixBoundingPlanes sixBoundingPlanes, AssemblyViewConfig config)
        {
            _doc = doc;
            _planes = sixBoundingPlanes;
            _config = config;
        }

        public void Move(List<View> views)
        {
            var sorted = new AssemblyInstanceViews(views);
            var front = sorted.ElevationFront.FirstOrDefault();
            if (front == null)
                return;
            var dimensionPoints = CropBoxes.DimensionPoints(_doc, front).ToList();
            Plane left = _planes.Left?.Plane, right = _planes.Right?.Plane;
            foreach (var view in sorted.ViewSectionLeft.Concat(sorted.ViewSectionRight))
            {
                Plane side = sorted.ViewSectionLeft.Contains(view) ? left : right;
                if (side == null)
                    continue;
                var beyond = dimensionPoints.Select(p => (p - side.Origin).DotProduct(side.Normal)).Where(d => d > 1e-9).ToList();
                if (beyond.Count == 0)
                    continue;
                XYZ at = side.Origin + side.Normal * (beyond.Min() / 2);
                double shift = (at - view.Origin).DotProduct(view.ViewDirection);
                if (view.CropBox?.Transform != null)
                {
                    var box = view.CropBox;
                    box.Transform.Origin = box.Transform.Origin + view.ViewDirection * shift;
                    view.CropBox = box;
                }
            }
        }
    }

    /// <summary>Spot elevations of the members' tops and bottoms in the assembly's front views.</summary>
    public class SpotElevationManager
    {
        private readonly List<View> _views;
        private readonly Element _member;

        public SpotElevationManager(List<View> views, Element member)
        {
            _views = views;
            _member = member;
        }

        public void Place()
        {
            var box = _member?.get_BoundingBox(null);
            if (box == null)
                return;
            var doc = _member.Document;
            foreach (var view in new AssemblyInstanceViews(_views).ElevationFront)
            {
                XYZ top = new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, box.Max.Z);
                XYZ bottom = new XYZ(top.X, top.Y, box.Min.Z);
                foreach (var p in new[] { top, bottom })
                    doc.Create.NewSpotElevation(view, new Reference(_member), p, p, p, p, false);
            }
        }
    }
}
