using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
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

        public ElementPlanes(SixBoundingPlanes planes)
            : this(planes.Left, planes.Right, planes.Top, planes.Bottom, planes.Front, planes.Back)
        {
        }

        public ElementSidePlane Left { get; set; }
        public ElementSidePlane Right { get; set; }
        public ElementSidePlane Top { get; set; }
        public ElementSidePlane Bottom { get; set; }
        public ElementSidePlane Front { get; set; }
        public ElementSidePlane Back { get; set; }

        /// <summary>The four planes seen around the element in a view (left, right, top, bottom).</summary>
        public FourBoundingPlanes ToFourBoundingPlanes()
        {
            return new FourBoundingPlanes(Left?.Plane, Right?.Plane, Top?.Plane, Bottom?.Plane);
        }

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

        public static bool IsFaceOnPlane(Faces.JoinedFaceInfo face, ElementSidePlane side)
        {
            return IsFaceOnPlane(face?.JoinedFace, side);
        }

        /// <summary>
        /// The joined face lies on one of the six bounding planes other than the plane of the side
        /// the search started from (None: all six).
        /// </summary>
        public bool IsFaceOnAnyPlane(Faces.JoinedFaceInfo face, TelvaVia.WorkshopDrawings.TextNote.PositionType searchSide)
        {
            var sides = new[]
            {
                (TelvaVia.WorkshopDrawings.TextNote.PositionType.Left, Left), (TelvaVia.WorkshopDrawings.TextNote.PositionType.Right, Right),
                (TelvaVia.WorkshopDrawings.TextNote.PositionType.Top, Top), (TelvaVia.WorkshopDrawings.TextNote.PositionType.Bottom, Bottom),
                (TelvaVia.WorkshopDrawings.TextNote.PositionType.Front, Front), (TelvaVia.WorkshopDrawings.TextNote.PositionType.Back, Back),
            };
            foreach (var (position, plane) in sides)
            {
                if (position != searchSide && IsFaceOnPlane(face, plane))
                    return true;
            }
            return false;
        }
    }
}
