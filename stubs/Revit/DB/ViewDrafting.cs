// Stand-in for the Revit API (Autodesk.Revit.DB.ViewDrafting).
namespace Autodesk.Revit.DB
{
    public class ViewDrafting : View { public ViewDrafting() { ViewType = ViewType.DraftingView; } }
}
