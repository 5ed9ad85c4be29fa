using Autodesk.Revit.DB;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements
{
    /// <summary>
    /// What the dimension managers of hosted items share: the view and document dimensions are
    /// made in, their type, the parsed cuts of the main element, and the choice of frame line.
    /// </summary>
    public abstract class DimensionManagerBase
    {
        protected DimensionManagerBase(View view, DimensionType dt)
        {
            View = view;
            Doc = view?.Document;
            DimensionType = dt;
        }

        public View View { get; }
        public Document Doc { get; }
        public DimensionType DimensionType { get; }
        public ElementCuts EC { get; set; }

        /// <summary>
        /// Direction square to the dimension lines in the view; null when not known (then no
        /// point is taken for a stair).
        /// </summary>
        protected XYZ perpendicularDirToDimension;

        protected static Line PickTopOrBottomLine(Line topLine, Line bottomLine, PositionType position)
        {
            return position == PositionType.Top ? topLine : bottomLine;
        }

        protected static Line PickLeftOrRightLine(Line leftLine, Line rightLine, PositionType position)
        {
            return position == PositionType.Left ? leftLine : rightLine;
        }
    }
}
