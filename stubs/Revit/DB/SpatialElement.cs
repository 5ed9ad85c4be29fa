// Stand-in for the Revit API (Autodesk.Revit.DB.SpatialElement): the base of rooms, spaces and areas; its
// extent in the plain model is its bounding box.
namespace Autodesk.Revit.DB
{
    public class SpatialElement : Element
    {

        /// <summary>Stand-in: whether a point lies in the element's extent (its bounding box, borders included).</summary>
        protected bool Contains(XYZ point)
        {
            var b = BoundingBox;
            return b != null && point != null
                && point.X >= b.Min.X - 1e-9 && point.X <= b.Max.X + 1e-9
                && point.Y >= b.Min.Y - 1e-9 && point.Y <= b.Max.Y + 1e-9
                && point.Z >= b.Min.Z - 1e-9 && point.Z <= b.Max.Z + 1e-9;
        }
    }
}
