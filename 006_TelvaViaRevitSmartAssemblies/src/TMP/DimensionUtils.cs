using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.SmartAssemblies.TMP
{
    /// <summary>Placing dimension lines one beside the other.</summary>
    public static class DimensionUtils
    {
        /// <summary>
        /// Moves dimension along pushVec so that its line stands one snap distance of its type (at
        /// the view's scale, plus the additional space in millimetres on paper) beyond the line of
        /// the previous dimension; a dimension already that far out stays. Returns the move made.
        /// </summary>
        public static XYZ ChangeDimensionOffsetFromAnotherDimension(Dimension previous, Dimension dimension, XYZ pushVec,
            double additionalSpaceMm, int scale, XYZ viewDirection)
        {
            if (previous?.Curve == null || dimension?.Curve == null || pushVec == null)
                return XYZ.Zero;
            XYZ push = pushVec.Normalize();
            double gap = (DimensionsUtilities.GetDimensionSnapDistance(dimension.DimensionType) + additionalSpaceMm / 304.8) * scale;
            double wanted = previous.Curve.Origin().DotProduct(push) + gap;
            double now = dimension.Curve.Origin().DotProduct(push);
            if (now >= wanted - 1e-9)
                return XYZ.Zero;
            XYZ move = push * (wanted - now);
            ElementTransformUtils.MoveElement(dimension.Document, dimension.Id, move);
            return move;
        }

        private static XYZ Origin(this Curve curve) => curve is Line l && !l.IsBound ? l.Origin : curve.GetEndPoint(0);
    }
}
