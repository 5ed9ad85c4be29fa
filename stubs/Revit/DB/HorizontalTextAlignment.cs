// Stand-in for the Revit API (Autodesk.Revit.DB.HorizontalTextAlignment).
namespace Autodesk.Revit.DB
{
    public enum HorizontalTextAlignment { Left, Center, Right }
}
