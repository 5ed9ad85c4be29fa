using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.GravityPoint
{
    public static class GravityPointExtensions
    {
        /// <summary>The family that marks an assembly's gravity point.</summary>
        public const string GravityPointFamilyName = "PelreLiaGravityPoint";

        /// <summary>Whether the element is a placed gravity point marker.</summary>
        public static bool IsElementPelreLiaGravityPoint(this Element element)
        {
            return element is FamilyInstance instance && instance.Symbol?.FamilyName == GravityPointFamilyName;
        }
    }
}
