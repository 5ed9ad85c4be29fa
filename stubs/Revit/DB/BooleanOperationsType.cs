// Stand-in for the Revit API (Autodesk.Revit.DB.BooleanOperationsType).
namespace Autodesk.Revit.DB
{
    public enum BooleanOperationsType { Union, Difference, Intersect }
}
