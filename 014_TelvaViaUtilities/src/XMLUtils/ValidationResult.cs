/*
 * Plain two-value outcome flag with only Success and Failed.
 */
namespace TelvaVia.Utilities.XMLUtils
{
    public enum ValidationResult
    {
        Success,
        Failed
    }
}
