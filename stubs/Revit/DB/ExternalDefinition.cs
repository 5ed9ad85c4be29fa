// Stand-in for the Revit API (Autodesk.Revit.DB.ExternalDefinition).
namespace Autodesk.Revit.DB
{
    public class ExternalDefinition : Definition
    {
        public ExternalDefinition(string name) : base(name) { }
    }
}
