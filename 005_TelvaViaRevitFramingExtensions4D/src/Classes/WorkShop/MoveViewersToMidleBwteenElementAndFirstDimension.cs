/*
 * Moves an assembly's left and right section views so each stands halfway between the element's
 * side plane and the nearest dimension point of the front elevation that lies beyond that side.
 * Move sorts the views with AssemblyInstanceViews, takes its dimension points from the first front
 * elevation only, and shifts each side view's crop box along the view direction.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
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
                // Views not in the left list take the right plane; a missing side plane skips the
                // view.
                Plane side = sorted.ViewSectionLeft.Contains(view) ? left : right;
                if (side == null)
                    continue;
                // Signed distances along the plane's outward normal; only points strictly outside
                // count, e.g. 0.3, 1.0 and -0.5 keep 0.3 and 1.0.
                var beyond = dimensionPoints.Select(p => (p - side.Origin).DotProduct(side.Normal)).Where(d => d > 1e-9).ToList();
                if (beyond.Count == 0)
                    continue;
                // Halfway to the nearest outside point: with 0.3 nearest, the target is 0.15
                // beyond the side.
                XYZ at = side.Origin + side.Normal * (beyond.Min() / 2);
                double shift = (at - view.Origin).DotProduct(view.ViewDirection);
                if (view.CropBox?.Transform != null)
                {
                    var box = view.CropBox;
                    box.Transform.Origin = box.Transform.Origin + view.ViewDirection * shift;
                    // Assigning the box back is what applies the moved transform to the view.
                    view.CropBox = box;
                }
            }
        }
    }
}
