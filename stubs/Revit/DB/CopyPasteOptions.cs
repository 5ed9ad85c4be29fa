// Stand-in for the Revit API (Autodesk.Revit.DB.CopyPasteOptions).
namespace Autodesk.Revit.DB
{
    public class CopyPasteOptions
    {
    }
}
