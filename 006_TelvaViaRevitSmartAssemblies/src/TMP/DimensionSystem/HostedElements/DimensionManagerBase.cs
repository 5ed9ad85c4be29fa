using System.Collections.Generic;
using System.Linq;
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
    
        /// <summary>
        /// One dimension through the references, one per position along the direction, on the
        /// line; null when fewer than two positions are left.
        /// </summary>
        protected DimensionInfo CreateChain(IEnumerable<FaceAndReference> faces, XYZ direction, Line line, DimensionType dt,
            DimensioningType kind, List<object> items, PositionType position)
        {
            var ra = new ReferenceArray();
            var seen = new List<double>();
            foreach (var f in faces.Where(x => x?.Reference != null))
            {
                double at = (f.Face != null ? f.GetOrigin() : f.Point ?? XYZ.Zero).DotProduct(direction);
                if (seen.Any(x => System.Math.Abs(x - at) < 1e-6))
                    continue;
                seen.Add(at);
                ra.Append(f.Reference);
            }
            if (ra.Size < 2 || line == null)
                return null;
            Dimension d = dt == null ? Doc.Create.NewDimension(View, line, ra) : Doc.Create.NewDimension(View, line, ra, dt);
            return d == null ? null : new DimensionInfo(d, kind, items, position);
        }
    }
}
