// Stand-in for the Revit API (Autodesk.Revit.DB.Grid).
namespace Autodesk.Revit.DB
{
    /// <summary>A grid line of the model.</summary>
    public class Grid : Element
    {
        public Curve Curve { get; }
    }
}
