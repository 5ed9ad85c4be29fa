// Stand-in for the Revit API (Autodesk.Revit.DB.Part).
namespace Autodesk.Revit.DB
{
    public class Part : Element
    {
    }
}
