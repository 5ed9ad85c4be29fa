/*
 * Keeps one list of faces per side of an element; each starts empty, not null, so any side can be
 * read or filled at once.
 */
using System.Collections.Generic;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// The faces of an element lying on each of its bounding planes.
    /// </summary>
    public class ElementBoundingFaces
    {
        /// <summary>
        /// Setters may replace a list, even with null, so a list is only sure to be there until one
        /// is assigned.
        /// </summary>
        public List<FaceAndReference> LeftFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> RightFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> TopFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> BottomFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> FrontFaces { get; set; } = new List<FaceAndReference>();
        public List<FaceAndReference> BackFaces { get; set; } = new List<FaceAndReference>();
    }
}
