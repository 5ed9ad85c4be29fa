using Autodesk.Revit.DB;

namespace TelvaVia.Geometry.Extensions
{
    public static class LineExtensions
    {
        /// <summary>
        /// The same line translated so that its start (the origin of an unbound line) lies at point.
        /// </summary>
        public static Line MoveTo(this Line line, XYZ point)
        {
            return (Line)line.CreateTransformed(Transform.CreateTranslation(point - line.Origin));
        }
    }
}
