using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>Moves a dimension's texts off the segments too short to hold them.</summary>
    public class DimensionTextAdjuster
    {
        /// <summary>Text height on paper when the dimension type gives none (3/32", in feet).</summary>
        const double DefaultTextSize = 3.0 / 32 / 12;

        public void MoveOutOverlaidText(Dimension dimension)
        {
            if (dimension?.Curve == null || dimension.NumberOfSegments < 2)
                return;
            XYZ along = dimension.Curve is Line l ? l.Direction.Normalize() : null;
            if (along == null)
                return;
            double textSize = dimension.DimensionType?.LookupParameter("Text Size")?.AsDouble() ?? 0;
            double scale = dimension.View?.Scale ?? 1;
            int side = 1;
            foreach (DimensionSegment segment in dimension.Segments)
            {
                if (segment.Value == null)
                    continue;
                string text = segment.Value.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
                double width = text.Length * (textSize > 0 ? textSize : DefaultTextSize) * scale;
                if (width <= segment.Value.Value)
                    continue;
                // Out past the segment's end, alternately on either side, so two short
                // neighbours do not overlap again.
                segment.TextPosition = segment.Origin + along * side * (segment.Value.Value / 2 + width / 2);
                side = -side;
            }
        }
    }
}
