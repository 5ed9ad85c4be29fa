// Stand-in for the Revit API (Autodesk.Revit.DB.GeometryObject).
namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }
}
