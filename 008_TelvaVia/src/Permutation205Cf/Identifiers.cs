/*
 * Holds a single compile-time string constant for the Permutation205Cf namespace.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Permutation205Cf
{
    internal static class Identifiers
    {
        public const string ShortCode = "205cf";
    }
}
