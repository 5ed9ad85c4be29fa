namespace TelvaVia.Utilities
{
    /// <summary>
    /// Comparisons of lengths that treat values closer than Tolerance as equal.
    /// </summary>
    public static partial class DoubleUtilities
    {
        public const double Tolerance = 1e-6;

        public static bool IsMoreAndNotEqual(double a, double b)
        {
            return a - b > Tolerance;
        }

        public static bool IsLessOrEqual(double a, double b)
        {
            return a - b <= Tolerance;
        }
    }
}
