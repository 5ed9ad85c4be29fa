// Stand-in for the Revit API (Autodesk.Revit.DB.ChangePriority): the order group of an updater.
namespace Autodesk.Revit.DB
{
    public enum ChangePriority
    {
        GridsLevelsReferencePlanes, Annotations, FloorsRoofsStructuralWalls, Structure, DoorsOpeningsWindows,
        InteriorWalls, MEPAccessoriesFittingsSegmentsWires, MEPCalculations, MEPFixtures, MEPSystems,
        Massing, RoomsSpacesZones, Views, DetailComponents, FreeStandingComponents, Rebar,
    }
}
