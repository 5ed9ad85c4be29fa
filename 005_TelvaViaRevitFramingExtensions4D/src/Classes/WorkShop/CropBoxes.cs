/*
 * Finds the model points a view's content needs and widens the view's crop box to hold them.
 * DimensionPoints collects the points of the dimensions the view owns, Corners gives the eight
 * corners of a box, and Grow maps points into the crop box's own frame and extends only its X and
 * Y limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Crop boxes sized from what a view shows, in the view's own frame.</summary>
    internal static class CropBoxes
    {
        /// <summary>
        /// Scans every dimension in the document and keeps those owned by this view; a bound curve
        /// gives both end points, an unbound one its origin.
        /// </summary>
        public static IEnumerable<XYZ> DimensionPoints(Document doc, View view)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Dimension)).Cast<Dimension>().Where(d => d.OwnerViewId == view.Id && d.Curve != null)
                .SelectMany(d => d.Curve.IsBound ? new[] { d.Curve.GetEndPoint(0), d.Curve.GetEndPoint(1) } : new[] { ((Line)d.Curve).Origin });
        }

        public static IEnumerable<XYZ> Corners(BoundingBoxXYZ box)
        {
            // Bits of i pick the limits: bit 0 picks X, bit 1 picks Y, bit 2 picks Z. For example,
            // i = 5 (binary 101) gives Max.X, Min.Y, Max.Z.
            for (int i = 0; i < 8; i++)
                yield return new XYZ((i & 1) == 0 ? box.Min.X : box.Max.X, (i & 2) == 0 ? box.Min.Y : box.Max.Y, (i & 4) == 0 ? box.Min.Z : box.Max.Z);
        }

        /// <summary>The crop box grown (in its plane) to hold the model points.</summary>
        public static void Grow(View view, IEnumerable<XYZ> points)
        {
            var box = view.CropBox;
            if (box == null)
                return;
            // The inverse transform brings model points into the crop box's coordinates, so they
            // compare directly with Min and Max; a null transform counts as identity.
            var inverse = (box.Transform ?? Transform.Identity).Inverse;
            var local = points.Select(inverse.OfPoint).ToList();
            // With no points, the crop box is left unchanged.
            if (local.Count == 0)
                return;
            // Z is kept, so the view depth stays as it was. For example, Min.X of -2 with a point
            // at -3 becomes -3.
            box.Min = new XYZ(Math.Min(box.Min.X, local.Min(p => p.X)), Math.Min(box.Min.Y, local.Min(p => p.Y)), box.Min.Z);
            box.Max = new XYZ(Math.Max(box.Max.X, local.Max(p => p.X)), Math.Max(box.Max.Y, local.Max(p => p.Y)), box.Max.Z);
            // Assigning the box back is what applies the change to the view.
            view.CropBox = box;
        }
    }
}
