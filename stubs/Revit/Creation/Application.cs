// Stand-in for the Revit API (Autodesk.Revit.Creation.Application).
namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public Autodesk.Revit.DB.Options NewGeometryOptions() => new Autodesk.Revit.DB.Options();
    }
}
