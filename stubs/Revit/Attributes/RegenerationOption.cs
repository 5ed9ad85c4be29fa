// Stand-in for the Revit API (Autodesk.Revit.Attributes.RegenerationOption).
namespace Autodesk.Revit.Attributes
{
    public enum RegenerationOption { Automatic, Manual }
}
