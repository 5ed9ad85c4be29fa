/*
 * Places a dimension's note on the side of its line away from the element's centre, using the
 * counterclockwise rule when it cannot.
 */
using Autodesk.Revit.DB;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>The note goes on the side of the dimension line away from the element.</summary>
    public class OutsideOfElementStrategy : CounterclockwiseStrategy
    {
        public OutsideOfElementStrategy(View view, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionsPlanes)
            : base(view, elementPlanes, lastDimensionsPlanes)
        {
        }

        public override PositionType GetPosition(Dimension dimension)
        {
            // Falls back to the base rule for a missing or non-line dimension, or when any side
            // plane is unknown.
            if (!(dimension?.Curve is Line line) || ElementPlanes?.Left == null || ElementPlanes.Right == null
                || ElementPlanes.Top == null || ElementPlanes.Bottom == null)
                return base.GetPosition(dimension);
            XYZ middle = (ElementPlanes.Left.Origin + ElementPlanes.Right.Origin + ElementPlanes.Top.Origin + ElementPlanes.Bottom.Origin) / 4;
            XYZ point = line.Origin;
            XYZ away = point - middle;
            // Keeps only the offset across the line: a line along X through y=5, with the centre
            // at the origin, gives (0,5,0).
            away = away - line.Direction * away.DotProduct(line.Direction);
            return SideOf(away);
        }
    }
}
