using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Geometry;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// The largest front and back faces of an element that is cut at its front and back, with
    /// the pieces cut off there and their faces.
    /// </summary>
    public class CuttingPlanes
    {
        public CuttingPlanes(FaceAndReference frontFace, FaceAndReference backFace)
        {
            FrontFace = frontFace;
            BackFace = backFace;
        }

        public FaceAndReference FrontFace { get; }
        public FaceAndReference BackFace { get; }
        public List<Solid> CutOutSolids { get; } = new List<Solid>();
        /// <summary>Faces of the element lying on the cut-off pieces.</summary>
        public List<FaceAndReference> CutOutSolidsFaces { get; } = new List<FaceAndReference>();

        /// <summary>
        /// Keeps the pieces and those of allFaces that bound them.
        /// </summary>
        public void AddCutedOutSolids(IList<Solid> solids, List<FaceAndReference> allFaces, PositionType position,
            bool isFloorLike, PositionVectors pvFront)
        {
            if (solids == null)
                return;
            foreach (var solid in solids.Where(x => x != null && x.Volume > 0))
            {
                CutOutSolids.Add(solid);
                foreach (Face face in solid.Faces)
                {
                    var match = allFaces.Find(x => x.Face != null && ElementBoundingPlanes.IsFacesEqual(x.Face, face));
                    if (match != null && !CutOutSolidsFaces.Contains(match))
                        CutOutSolidsFaces.Add(match);
                }
            }
        }

        /// <summary>
        /// The front and back planes of the element are those of its largest front and back faces.
        /// </summary>
        public void ApplyFrontViewPlanes(ElementPlanes planes)
        {
            if (planes == null)
                return;
            if (FrontFace != null)
                planes.Front = new ElementSidePlane(PlaneUtils.NewPlane(FrontFace.GetNormal(), FrontFace.GetOrigin()), false);
            if (BackFace != null)
                planes.Back = new ElementSidePlane(PlaneUtils.NewPlane(BackFace.GetNormal(), BackFace.GetOrigin()), false);
        }
    }
}
