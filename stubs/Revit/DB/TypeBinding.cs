// Stand-in for the Revit API (Autodesk.Revit.DB.TypeBinding).
namespace Autodesk.Revit.DB
{
    public class TypeBinding : ElementBinding { public TypeBinding(CategorySet categories) : base(categories) { } }
}
