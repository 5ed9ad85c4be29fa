// Stand-in for the Revit API (Autodesk.Revit.UI.TaskDialogResult).
namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { Ok = 1 }
}
