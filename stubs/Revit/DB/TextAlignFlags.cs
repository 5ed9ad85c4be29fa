// Stand-in for the Revit API (Autodesk.Revit.DB.TextAlignFlags).
namespace Autodesk.Revit.DB
{
    public enum TextAlignFlags { TEF_ALIGN_LEFT = 2, TEF_ALIGN_RIGHT = 4, TEF_ALIGN_CENTER = 8, TEF_ALIGN_TOP = 256, TEF_ALIGN_BOTTOM = 512, TEF_ALIGN_MIDDLE = 1024 }
}
