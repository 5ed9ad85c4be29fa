// Stand-in for the Revit API (Autodesk.Revit.DB.BuiltInParameterGroup).
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameterGroup { INVALID = -1, PG_DATA = -5000103, PG_IDENTITY_DATA = -5000100, PG_GEOMETRY = -5000101 }
}
