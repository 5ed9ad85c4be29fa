using Autodesk.Revit.DB;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// The note goes on the side reached by turning the dimension's direction counterclockwise in
    /// the view: above a dimension running to the right, left of one running up.
    /// </summary>
    public class CounterclockwiseStrategy : ITextNotePossitionStrategy
    {
        protected readonly View View;
        protected readonly FourBoundingPlanes ElementPlanes;

        public CounterclockwiseStrategy(View view, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionsPlanes)
        {
            View = view;
            ElementPlanes = elementPlanes;
        }

        public virtual PositionType GetPosition(Dimension dimension)
        {
            if (!(dimension?.Curve is Line line)) return PositionType.Undefined;
            XYZ turned = View.ViewDirection.CrossProduct(line.Direction);
            return SideOf(turned);
        }

        protected PositionType SideOf(XYZ vector)
        {
            double up = vector.DotProduct(View.UpDirection);
            double right = vector.DotProduct(View.RightDirection);
            if (System.Math.Abs(up) >= System.Math.Abs(right))
                return up >= 0 ? PositionType.Above : PositionType.Below;
            return right >= 0 ? PositionType.Right : PositionType.Left;
        }
    }
}
