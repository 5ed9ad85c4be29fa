// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarContainerItem).
namespace Autodesk.Revit.DB.Structure
{
    public class RebarContainerItem : RebarBarSet
    {
    }
}
