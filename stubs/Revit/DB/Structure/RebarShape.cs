// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarShape).
namespace Autodesk.Revit.DB.Structure
{
    public class RebarShape : ElementType
    {
        public RebarShape() { Category = Category.Of(BuiltInCategory.OST_Rebar); }
        public RebarStyle RebarStyle { get; } = RebarStyle.Standard;
    }
}
