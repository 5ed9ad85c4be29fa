using System;

namespace TelvaVia.Utilities
{
    public static partial class DoubleUtilities
    {
        public static bool IsDoublesEqual(this double a, double b)
        {
            return IsDoublesEqual(a, b, Tolerance);
        }

        public static bool IsDoublesEqual(double a, double b, double tolerance)
        {
            return Math.Abs(a - b) <= tolerance;
        }
    }
}
