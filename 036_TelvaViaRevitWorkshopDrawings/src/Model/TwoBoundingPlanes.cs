using Autodesk.Revit.DB;

namespace TelvaVia.Revit.WorkshopDrawings.Model
{
    /// <summary>
    /// The two planes an element lies between.
    /// </summary>
    public class TwoBoundingPlanes
    {
        public Plane First { get; set; }
        public Plane Second { get; set; }
    }
}
