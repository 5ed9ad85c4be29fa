/*
 * Fits each section view's crop box to the assembly members' extents, then pushes each edge out by
 * half the gap to the nearest dimension point beyond that edge. All points are compared in the
 * crop box's own coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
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
            // Model-space bounding boxes of the members; members without one are dropped, and an
            // assembly with none leaves every view unchanged.
            var members = _assembly.GetMemberIds().Select(doc.GetElement).Select(e => e?.get_BoundingBox(null)).Where(b => b != null).ToList();
            if (members.Count == 0)
                return;
            var memberPoints = members.SelectMany(CropBoxes.Corners).ToList();
            foreach (var view in views.OfType<ViewSection>().Where(v => v.CropBox != null))
            {
                // A crop box without a transform is treated as already in model coordinates.
                var inverse = (view.CropBox.Transform ?? Transform.Identity).Inverse;
                var local = memberPoints.Select(inverse.OfPoint).ToList();
                double minX = local.Min(p => p.X), maxX = local.Max(p => p.X), minY = local.Min(p => p.Y), maxY = local.Max(p => p.Y);
                var dims = CropBoxes.DimensionPoints(doc, view).Select(inverse.OfPoint).ToList();
                // Half the gap to the nearest point beyond an edge, signed outward, or 0 so the
                // edge stays on the members. Example: minX 2 with dimension X values 0.5 and 1.2
                // gives gaps 1.5 and 0.8, so Min.X becomes 2 - 0.4 = 1.6.
                double Half(IEnumerable<double> beyond, double edge, double sign) =>
                    beyond.Any() ? sign * beyond.Select(v => Math.Abs(v - edge)).Min() / 2 : 0;
                var box = view.CropBox;
                // Z (the view depth) keeps its earlier values.
                box.Min = new XYZ(minX + Half(dims.Where(p => p.X < minX).Select(p => p.X), minX, -1), minY + Half(dims.Where(p => p.Y < minY).Select(p => p.Y), minY, -1), box.Min.Z);
                box.Max = new XYZ(maxX + Half(dims.Where(p => p.X > maxX).Select(p => p.X), maxX, 1), maxY + Half(dims.Where(p => p.Y > maxY).Select(p => p.Y), maxY, 1), box.Max.Z);
                view.CropBox = box;
            }
        }
    }
}
