// Stand-in for the Revit API (Autodesk.Revit.DB.ViewDrafting).
namespace Autodesk.Revit.DB
{
}
