// Stand-in for the Revit API (Autodesk.Revit.UI.PostableCommand).
namespace Autodesk.Revit.UI
{
    public enum PostableCommand { Beam = 33329 }
}
