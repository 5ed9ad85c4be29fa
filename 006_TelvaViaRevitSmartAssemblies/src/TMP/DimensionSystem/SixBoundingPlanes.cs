using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>The six planes bounding a set of elements, square to three given axes.</summary>
    public class SixBoundingPlanes
    {
        public ElementSidePlane Left { get; private set; }
        public ElementSidePlane Right { get; private set; }
        public ElementSidePlane Top { get; private set; }
        public ElementSidePlane Bottom { get; private set; }
        public ElementSidePlane Front { get; private set; }
        public ElementSidePlane Back { get; private set; }

        /// <summary>
        /// The bounding planes of the elements' bounding boxes: top and bottom square to up,
        /// right and left square to right, front and back square to the view direction.
        /// </summary>
        public static SixBoundingPlanes GetBoundingPlanesOfElements(List<Element> elements, XYZ up, XYZ right, XYZ viewDirection)
        {
            var corners = new List<XYZ>();
            foreach (var box in elements.Select(e => e.get_BoundingBox(null)).Where(b => b != null))
                for (int i = 0; i < 8; i++)
                    corners.Add(new XYZ((i & 1) == 0 ? box.Min.X : box.Max.X, (i & 2) == 0 ? box.Min.Y : box.Max.Y, (i & 4) == 0 ? box.Min.Z : box.Max.Z));
            var result = new SixBoundingPlanes();
            if (corners.Count == 0)
                return result;
            ElementSidePlane Side(XYZ normal) =>
                new ElementSidePlane(Plane.CreateByNormalAndOrigin(normal, corners.OrderBy(p => p.DotProduct(normal)).Last()), false);
            result.Top = Side(up);
            result.Bottom = Side(up.Negate());
            result.Right = Side(right);
            result.Left = Side(right.Negate());
            result.Front = Side(viewDirection);
            result.Back = Side(viewDirection.Negate());
            return result;
        }

        /// <summary>The bounding planes of the assembly's members in the assembly's own axes.</summary>
        public static SixBoundingPlanes GetBoundingPlanesOfAssemblie(AssemblyInstance assembly)
        {
            var t = assembly.GetTransform();
            var members = assembly.GetMemberIds().Select(id => assembly.Document.GetElement(id)).Where(e => e != null).ToList();
            return GetBoundingPlanesOfElements(members, t.BasisZ, t.BasisX, t.BasisY.Negate());
        }
    }
}
