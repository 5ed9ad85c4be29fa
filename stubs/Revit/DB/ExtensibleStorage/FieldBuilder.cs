// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder).
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder
    {
        internal FieldBuilder(Field field) { Field = field; }
        internal Field Field { get; }
    }
}
