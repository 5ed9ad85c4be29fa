using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// A cut square to the element's sides, entered from a face of the element: its depth is the
    /// distance from that face to the cut's bottom face.
    /// </summary>
    public class StandartCut : Cut
    {
        public StandartCut(CutInfo info, List<FaceAndReference> facesInCut, FaceAndReference beginFace, FaceAndReference bottomFace, bool isSlantwise)
            : base(info, facesInCut, isSlantwise, false)
        {
            BeginFace = beginFace;
            BottomFace = bottomFace;
        }

        public FaceAndReference BeginFace { get; set; }
        public FaceAndReference BottomFace { get; set; }
        public double Depth { get; set; }

        /// <summary>Distance from the begin face's plane to the bottom face, along the begin face's normal.</summary>
        public void CalculateDepth()
        {
            XYZ normal = BeginFace.GetNormal();
            Depth = Math.Abs((BottomFace.GetOrigin() - BeginFace.GetOrigin()).DotProduct(normal));
        }
    }
}
