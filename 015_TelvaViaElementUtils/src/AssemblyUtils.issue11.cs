using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static partial class AssemblyUtils
    {
        /// <summary>
        /// Turns the assembly's coordinate system about its origin so that its Y axis faces the
        /// orientation (the opposite way when the front view is flipped) and its Z axis stays up.
        /// Returns true when the transform changed. The element is the one the orientation was
        /// taken from, and may be null.
        /// </summary>
        public static bool SetAssemblyTransform(this AssemblyInstance assembly, XYZ orientation, Element element, bool isFlippedFrontView)
        {
            XYZ facing = new XYZ(orientation.X, orientation.Y, 0);
            if (facing.IsZeroLength())
            {
                facing = XYZ.BasisY;
            }
            facing = isFlippedFrontView ? facing.Normalize().Negate() : facing.Normalize();
            Transform current = assembly.GetTransform();
            Transform transform = Transform.Identity;
            transform.Origin = current.Origin;
            transform.BasisY = facing;
            transform.BasisZ = XYZ.BasisZ;
            transform.BasisX = facing.CrossProduct(XYZ.BasisZ).Normalize();
            if (current.BasisX.IsAlmostEqualTo(transform.BasisX) && current.BasisY.IsAlmostEqualTo(transform.BasisY) && current.BasisZ.IsAlmostEqualTo(transform.BasisZ))
            {
                return false;
            }
            assembly.SetTransform(transform);
            return true;
        }
    }
}
