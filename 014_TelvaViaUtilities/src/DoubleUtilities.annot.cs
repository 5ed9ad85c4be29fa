using System;

namespace TelvaVia.Utilities
{
    public static partial class DoubleUtilities
    {
        public static bool IsZero(double value)
        {
            return Math.Abs(value) <= Tolerance;
        }
    }
}
