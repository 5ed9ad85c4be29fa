// Stand-in for the Revit API (Autodesk.Revit.DB.SetComparisonResult).
namespace Autodesk.Revit.DB
{
    public enum SetComparisonResult { Disjoint = 2, Overlap = 4, Subset = 8, Superset = 16, Equal = 64 }
}
