// Stand-in for the Revit API (Autodesk.Revit.DB.HostObject).
namespace Autodesk.Revit.DB
{
    public class HostObject : Element { }
}
