using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils.StorageClasses
{
    /// <summary>
    /// A point and the edge it was found on (an extreme point of a geometry, or an edge joining
    /// two faces, then with no point).
    /// </summary>
    public class PointAndItem
    {
        public PointAndItem(XYZ point, Edge item)
        {
            Point = point;
            Item = item;
        }

        public XYZ Point { get; set; }
        public Edge Item { get; set; }

        /// <summary>
        /// The reference of the edge end lying at Point; the end nearer to Point when neither
        /// lies on it, and the edge's own reference when there is no point.
        /// </summary>
        public Reference GetEndPointReference()
        {
            if (Item == null)
                return null;
            if (Point == null)
                return Item.Reference;
            var c = Item.AsCurve();
            int end = c.GetEndPoint(0).DistanceTo(Point) <= c.GetEndPoint(1).DistanceTo(Point) ? 0 : 1;
            return Item.GetEndPointReference(end);
        }

        /// <summary>
        /// Unit direction of the edge, mapped by t when given.
        /// </summary>
        public XYZ GetVector(Transform t)
        {
            var c = Item.AsCurve();
            var v = (c.GetEndPoint(1) - c.GetEndPoint(0)).Normalize();
            return t == null ? v : t.OfVector(v);
        }
    }
}
