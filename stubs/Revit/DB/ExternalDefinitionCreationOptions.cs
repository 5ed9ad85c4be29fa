// Stand-in for the Revit API (Autodesk.Revit.DB.ExternalDefinitionCreationOptions).
namespace Autodesk.Revit.DB
{
    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType parameterType) { Name = name; ParameterType = parameterType; }
        public string Name { get; }
        public ParameterType ParameterType { get; }
    }
}
