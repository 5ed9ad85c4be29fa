/*
 * Holds a Revit Part together with its TwoBoundingPlanes bounds, so the two can be passed around
 * as one object.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.Parts.Split {
    public class PartAndItsBounds {


        /// <summary>
        /// Stores both arguments as given, without null checks; either property can be replaced
        /// later.
        /// </summary>
        public PartAndItsBounds(Autodesk.Revit.DB.Part part, WorkshopDrawings.Model.TwoBoundingPlanes bounds) {
            Part = part;
            Bounds = bounds;
        }
        public Autodesk.Revit.DB.Part Part { get; set; }
        public WorkshopDrawings.Model.TwoBoundingPlanes Bounds { get; set; }
        

        



    }
}
