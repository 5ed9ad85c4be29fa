// Stand-in for the Revit API (Autodesk.Revit.UI.TaskDialogResult).
namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }
}
