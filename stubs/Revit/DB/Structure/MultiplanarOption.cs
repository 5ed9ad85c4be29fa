// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.MultiplanarOption).
namespace Autodesk.Revit.DB.Structure
{
    public enum MultiplanarOption { IncludeOnlyPlanarCurves, IncludeAllMultiplanarCurves }
}
