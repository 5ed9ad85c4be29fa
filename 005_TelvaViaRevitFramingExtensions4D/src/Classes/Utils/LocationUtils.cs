using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Reads an element's location line.
    /// </summary>
    public static class LocationUtils
    {
        /// <summary>The curve of a curve-based element's location, or null for other elements.</summary>
        public static Curve GetLocationCurveCurve(Element element)
        {
            return (element?.Location as LocationCurve)?.Curve;
        }

        /// <summary>The unit vector from the location line's start to its end.</summary>
        public static XYZ GetVectorOfElementLocationLine(Element element)
        {
            Curve curve = GetLocationCurveCurve(element);
            return (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
        }
    }
}
