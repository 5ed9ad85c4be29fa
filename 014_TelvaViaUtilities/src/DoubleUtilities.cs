/*
 * Double comparisons within a fixed tolerance of 1e-6. IsMoreAndNotEqual and IsLessOrEqual are
 * exact opposites for any pair of values.
 */
using System;

namespace TelvaVia.Utilities
{
    public static class DoubleUtilities
    {
        public static bool IsZero(double value)
        {
            return Math.Abs(value) <= Tolerance;
        }

        public const double Tolerance = 1e-6;

        public static bool IsMoreAndNotEqual(double a, double b)
        {
            return a - b > Tolerance;
        }

        /// <summary>
        /// For a = 1.0000005 and b = 1, a - b = 5e-7 ≤ 1e-6, so this is true even though a is
        /// larger.
        /// </summary>
        public static bool IsLessOrEqual(double a, double b)
        {
            return a - b <= Tolerance;
        }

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
