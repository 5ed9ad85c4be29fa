using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments
{
    /// <summary>
    /// A note written beside a dimension, with what its underline needs: where the line starts
    /// (at the dimension's corner), which way it runs, how long (paper feet), the side of the
    /// element it is on, and the dimension type's name (for the line style).
    /// </summary>
    public class TextNoteExtendedInfo
    {
        public TextNoteExtendedInfo(Autodesk.Revit.DB.TextNote note, XYZ dimensionOrigin, XYZ lineDirection, double width, PositionType position, string dimensionTypeName, Dimension dimension)
        {
            TNote = note;
            DimensionOrigin = dimensionOrigin;
            TextNoteLineDirection = lineDirection;
            TextNoteWidth = width;
            Position = position;
            TextNotedDimensionTypeName = dimensionTypeName;
            ClosestDimensionEndPoint = dimension == null || dimensionOrigin == null ? null
                : DimensionEnds(dimension).OrderBy(p => p.DistanceTo(dimensionOrigin)).FirstOrDefault();
        }

        public Autodesk.Revit.DB.TextNote TNote { get; }
        public XYZ DimensionOrigin { get; }
        public XYZ TextNoteLineDirection { get; }
        public double TextNoteWidth { get; }
        public PositionType Position { get; }
        public string TextNotedDimensionTypeName { get; }
        /// <summary>The end of the dimension's line nearest to the underline's start.</summary>
        public XYZ ClosestDimensionEndPoint { get; }

        /// <summary>The one side (Top, Bottom, Left or Right) the note belongs to.</summary>
        public PositionType SimplifiedPosition
        {
            get
            {
                foreach (PositionType side in new[] { PositionType.Top, PositionType.Bottom, PositionType.Left, PositionType.Right })
                {
                    if (Position.Has(side))
                        return side;
                }
                return PositionType.None;
            }
        }

        private static IEnumerable<XYZ> DimensionEnds(Dimension dimension)
        {
            XYZ direction = (dimension.Curve as Line)?.Direction.Normalize();
            if (direction == null)
                yield break;
            if (dimension.NumberOfSegments == 0)
            {
                if (dimension.Origin != null && dimension.Value.HasValue)
                {
                    yield return dimension.Origin - direction * (dimension.Value.Value / 2);
                    yield return dimension.Origin + direction * (dimension.Value.Value / 2);
                }
                yield break;
            }
            foreach (DimensionSegment segment in dimension.Segments)
            {
                yield return segment.Origin - direction * (segment.Value.Value / 2);
                yield return segment.Origin + direction * (segment.Value.Value / 2);
            }
        }
    }
}
