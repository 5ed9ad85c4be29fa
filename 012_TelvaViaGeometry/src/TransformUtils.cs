using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    /// <summary>The frames of an assembly's views worked out from the assembly's own frame (its gizmo).</summary>
    public static class TransformUtils
    {
        /// <summary>The front view's frame: right along the assembly's X, up along its Z, looking along its Y.</summary>
        public static Transform FromGizmoToFrontView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisX, assembly.BasisZ, assembly.BasisY.Negate());
        }

        /// <summary>The back view's frame: right against the assembly's X, up along its Z, looking against its Y.</summary>
        public static Transform FromGizmoToBackView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisX.Negate(), assembly.BasisZ, assembly.BasisY);
        }

        /// <summary>The top view's frame: the assembly's own axes, looking down its Z.</summary>
        public static Transform FromGizmoToTopView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisX, assembly.BasisY, assembly.BasisZ);
        }

        /// <summary>The bottom view's frame: right along the assembly's X, looking up its Z.</summary>
        public static Transform FromGizmoToBottomView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisX, assembly.BasisY.Negate(), assembly.BasisZ.Negate());
        }

        /// <summary>The left view's frame: right against the assembly's Y, up along its Z, looking along its X.</summary>
        public static Transform FromGizmoToLeftView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisY.Negate(), assembly.BasisZ, assembly.BasisX.Negate());
        }

        /// <summary>The right view's frame: right along the assembly's Y, up along its Z, looking against its X.</summary>
        public static Transform FromGizmoToRightView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisY, assembly.BasisZ, assembly.BasisX);
        }

        /// <summary>The right view seen from the other side.</summary>
        public static Transform FromGizmoToRightFlippedView(Transform assembly)
        {
            return Frame(assembly.Origin, assembly.BasisY.Negate(), assembly.BasisZ, assembly.BasisX.Negate());
        }

        /// <summary>t followed by other, given in t's frame (t · other).</summary>
        public static Transform TransformTransform(this Transform t, Transform other)
        {
            return t.Multiply(other);
        }

        public static bool IsTwoTransformsEqual(Transform a, Transform b)
        {
            if (a == null || b == null)
                return a == b;
            return a.Origin.IsAlmostEqualTo(b.Origin) && a.BasisX.IsAlmostEqualTo(b.BasisX)
                && a.BasisY.IsAlmostEqualTo(b.BasisY) && a.BasisZ.IsAlmostEqualTo(b.BasisZ);
        }

        private static Transform Frame(XYZ origin, XYZ x, XYZ y, XYZ z)
        {
            var t = Transform.Identity;
            t.Origin = origin;
            t.BasisX = x;
            t.BasisY = y;
            t.BasisZ = z;
            return t;
        }
    }
}
