// Stand-in for the Revit API (Autodesk.Revit.DB.ViewFamily).
namespace Autodesk.Revit.DB
{
    public enum ViewFamily
    {
        Invalid, ThreeDimensional, Walkthrough, ImageView, Schedule, CostReport, LoadsReport, PressureLossReport, PanelSchedule,
        GraphicalColumnSchedule, StructuralPlan, AreaPlan, FloorPlan, CeilingPlan, Elevation, Section, Detail, Drafting, Legend, Sheet,
    }
}
