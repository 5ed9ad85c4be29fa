using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static partial class VectorUtils
    {
        /// <summary>
        /// The direction the element faces: a family instance's facing orientation; for an element
        /// on a line, the horizontal normal of the line; else the Y axis.
        /// </summary>
        public static XYZ CalculateFacingOrientation(Element element)
        {
            if (element is FamilyInstance instance && !(element.Location is LocationCurve))
            {
                return instance.FacingOrientation;
            }
            if (element?.Location is LocationCurve lc && lc.Curve is Line line)
            {
                XYZ normal = XYZ.BasisZ.CrossProduct(line.Direction);
                if (!normal.IsZeroLength())
                {
                    return normal.Normalize();
                }
            }
            return XYZ.BasisY;
        }
    }
}
