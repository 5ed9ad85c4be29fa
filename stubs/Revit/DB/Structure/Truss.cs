// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.Truss): a truss element of the Structural
// Trusses category; its chords' sizes are instance parameters of its type's family.
namespace Autodesk.Revit.DB.Structure
{
    public class Truss : Element
    {
        public Truss() { Category = Category.Of(BuiltInCategory.OST_StructuralTruss); }
    }
}
