// Stand-in for the Revit API (Autodesk.Revit.DB.Definition).
namespace Autodesk.Revit.DB
{
    public class Definition
    {
        public Definition(string name) { Name = name; }
        public string Name { get; }
        public ParameterType ParameterType { get; set; } = ParameterType.Text;
        public BuiltInParameter BuiltInParameter { get; set; } = BuiltInParameter.INVALID;
    }
}
