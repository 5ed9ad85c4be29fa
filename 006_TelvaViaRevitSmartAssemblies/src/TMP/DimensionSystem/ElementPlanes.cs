using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// A bounding plane of one side of an element; IsVirtual when it goes through an extreme point
    /// of the geometry rather than a face.
    /// </summary>
    public class ElementSidePlane
    {
        public ElementSidePlane(Plane plane, bool isVirtual)
        {
            Plane = plane;
            IsVirtual = isVirtual;
        }

        public Plane Plane { get; set; }
        public bool IsVirtual { get; set; }
    }

    /// <summary>
    /// The six bounding planes of an element in a view (any may be null: not found or not wanted).
    /// </summary>
    public class ElementPlanes
    {
        public ElementPlanes(ElementSidePlane left, ElementSidePlane right, ElementSidePlane top,
            ElementSidePlane bottom, ElementSidePlane front, ElementSidePlane back)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Front = front;
            Back = back;
        }

        public ElementSidePlane Left { get; set; }
        public ElementSidePlane Right { get; set; }
        public ElementSidePlane Top { get; set; }
        public ElementSidePlane Bottom { get; set; }
        public ElementSidePlane Front { get; set; }
        public ElementSidePlane Back { get; set; }

        /// <summary>
        /// The face's origin lies on the side plane (within 0.01 ft, as the bounding faces are
        /// gathered).
        /// </summary>
        public static bool IsFaceOnPlane(FaceAndReference face, ElementSidePlane side)
        {
            if (face == null || side?.Plane == null)
                return false;
            var o = face.GetOrigin();
            if (o == null)
                return false;
            return Math.Abs((o - side.Plane.Origin).DotProduct(side.Plane.Normal)) < 0.01;
        }
    }

    /// <summary>
    /// The faces of an element lying on each of its bounding planes.
    /// </summary>
    public class ElementBoundingFaces
    {
        public List<FaceAndReference> LeftFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> RightFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> TopFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> BottomFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> FrontFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> BackFaces { get; set; } = new List<FaceAndReference>();
    }
}
