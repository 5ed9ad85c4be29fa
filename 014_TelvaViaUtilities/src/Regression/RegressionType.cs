namespace TelvaVia.Utilities.Regression
{
    /// <summary>
    /// Curve shape used for a fit; Logarithmic is defined only for x greater than zero.
    /// </summary>
    public enum RegressionType
    {
        /// <summary>
        /// y = Ax + B
        /// </summary>
        Linear = 0,
        /// <summary>
        /// y = A ln(x) + B
        /// </summary>
        Logarithmic,
        /// <summary>
        /// y = A x ^ B
        /// </summary>
        Power
    }
}
