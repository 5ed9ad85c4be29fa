using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class PlaneUtils
    {
        public static Plane NewPlane(XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }
    }
}
