// Stand-in for the Revit API (Autodesk.Revit.DB.InternalDefinition).
namespace Autodesk.Revit.DB
{
    public class InternalDefinition : Definition
    {
        public InternalDefinition(string name) : base(name) { }
    }
}
