using System.Collections.Generic;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// A cut found in an element: the faces that make it, what is known of it, whether its faces
    /// are slanted to the element's sides and whether it is dimensioned as an opening.
    /// </summary>
    public class Cut
    {
        public Cut(CutInfo info, List<FaceAndReference> facesInCut, bool isSlantwise, bool isOpening)
        {
            Info = info;
            FacesInCut = facesInCut;
            IsSlatWise = isSlantwise;
            IsOpening = isOpening;
        }

        public CutInfo Info { get; set; }
        public List<FaceAndReference> FacesInCut { get; set; }
        public bool IsSlatWise { get; set; }
        public bool IsOpening { get; set; }

        /// <summary>What a dimension made for this cut alone measures: an opening, or a cut of the element.</summary>
        public DimensioningType GetDimensioningType()
        {
            return IsOpening ? DimensioningType.Openings : DimensioningType.CUSTOM;
        }
    }
}
