// Stand-in for the Revit API (Autodesk.Revit.DB.DetailCurve, DetailLine, GraphicsStyle, CurveElement.LineStyle):
// lines drawn in a view, with their line style.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        /// <summary>The line style (a GraphicsStyle element).</summary>
        public Element LineStyle { get; set; }
        public ICollection<ElementId> GetLineStyleIds() =>
            Document.Elements.OfType<GraphicsStyle>().Where(g => g.GraphicsStyleCategory?.Parent?.BuiltInCategory == BuiltInCategory.OST_Lines).Select(g => g.Id).ToList();

        public SketchPlane SketchPlane { get; set; }
        public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
    }
}
