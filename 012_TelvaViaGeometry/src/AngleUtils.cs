using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class AngleUtils
    {
        /// <summary>
        /// The angle (radians) between the first direction and the line of the second, taken
        /// within -pi/2..pi/2 so that text turned by it reads along the line, never upside down.
        /// </summary>
        public static double GetRealAngle(XYZ from, XYZ to)
        {
            double angle = from.AngleTo(to);
            return angle > Math.PI / 2 ? angle - Math.PI : angle;
        }
    }
}
