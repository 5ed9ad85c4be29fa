// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarBarType).
namespace Autodesk.Revit.DB.Structure
{
    public class RebarBarType : ElementType
    {
        public double BarDiameter { get; } = 0.04;
    }
}
