// Stand-in for the Revit API (Autodesk.Revit.DB.SpotDimension).
namespace Autodesk.Revit.DB
{
    /// <summary>A spot elevation: the height of a referenced point, shown in its view.</summary>
    public class SpotDimension : Dimension
    {
        public XYZ Point { get; set; }
    }
}
