using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// How far a framing member's faces lie from its location line, along its facing.
    /// </summary>
    public static class BeamOpenClosedFaceUtils
    {
        /// <summary>Instance parameter that moves the section off the location line along the facing.</summary>
        public const string FacingOffsetParameter = "y Offset Value";

        /// <summary>
        /// facingSize is the distance to the face the facing points at, backSize to the opposite
        /// face; a centred member has half its width on each side.
        /// </summary>
        public static void GetFaseSideOffset(FamilyInstance element, out double facingSize, out double backSize)
        {
            double half = FramingBeamUtils.GetB(element) / 2;
            Parameter offsetParameter = element.LookupParameter(FacingOffsetParameter);
            double offset = offsetParameter == null ? 0 : offsetParameter.AsDouble();
            facingSize = half + offset;
            backSize = half - offset;
        }
    }
}
