// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarBarType).
namespace Autodesk.Revit.DB.Structure
{
    public class RebarBarType : ElementType
    {
        public RebarBarType() { Category = Category.Of(BuiltInCategory.OST_Rebar); }
        public double BarDiameter { get; set; } = 0.04;
    }
}
