// Stand-in for the Revit API (Autodesk.Revit.DB.DetailCurve, DetailLine, GraphicsStyle, CurveElement.LineStyle):
// lines drawn in a view, with their line style.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class CurveElement
    {
        /// <summary>The line style (a GraphicsStyle element).</summary>
        public Element LineStyle { get; set; }
        public ICollection<ElementId> GetLineStyleIds() =>
            Document.Elements.OfType<GraphicsStyle>().Where(g => g.GraphicsStyleCategory?.Parent?.BuiltInCategory == BuiltInCategory.OST_Lines).Select(g => g.Id).ToList();
    }

    public partial class DetailCurve : CurveElement
    {
        public DetailCurve() { Category = Category.Of(BuiltInCategory.OST_Lines); }
    }

    public partial class DetailLine : DetailCurve { }

    public partial class GraphicsStyle : Element
    {
        /// <summary>The line style's subcategory (its Parent is the Lines category).</summary>
        public Category GraphicsStyleCategory { get; set; }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A detail line along the curve, drawn in the view.</summary>
        public Autodesk.Revit.DB.DetailCurve NewDetailCurve(Autodesk.Revit.DB.View view, Autodesk.Revit.DB.Curve geometryCurve)
        {
            var line = new Autodesk.Revit.DB.DetailLine { OwnerViewId = view.Id, Location = new Autodesk.Revit.DB.LocationCurve(geometryCurve) };
            return document.AddNew(line);
        }
    }
}
