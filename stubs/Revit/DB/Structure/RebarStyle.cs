// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarStyle).
namespace Autodesk.Revit.DB.Structure
{
    public enum RebarStyle { Standard, StirrupTie }
}
