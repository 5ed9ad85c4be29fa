// Stand-in for the Revit API (Autodesk.Revit.DB.AssemblyDetailViewOrientation).
namespace Autodesk.Revit.DB
{
    public enum AssemblyDetailViewOrientation
    {
        ElevationTop, ElevationBottom, ElevationLeft, ElevationRight, ElevationFront, ElevationBack,
        DetailSectionA, DetailSectionB, HorizontalDetail,
    }
}
