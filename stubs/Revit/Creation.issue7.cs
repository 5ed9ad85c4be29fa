// Stand-in for the Revit API (Autodesk.Revit.Creation.Document.NewModelCurve): a model line added to the model.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            var curve = new ModelCurve { SketchPlane = sketchPlane, Category = Category.Of(BuiltInCategory.OST_Lines) };
            curve.Location = new LocationCurve(geometryCurve);
            return document.AddNew(curve);
        }
    }
}
