// Stand-in for the Revit API (Autodesk.Revit.DB.Binding).
namespace Autodesk.Revit.DB
{
    public abstract class Binding { }
}
