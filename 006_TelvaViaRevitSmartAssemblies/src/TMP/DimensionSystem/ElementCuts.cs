using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// What parsing an element in a view found: its bounding planes and its openings and holes,
    /// by the side (front, top, left) whose faces they go through.
    /// </summary>
    public class ElementCuts
    {
        public ElementPlanes planes;

        public List<ClosedFaceLoop> OpeningsAndSideHolesFront { get; set; } = new List<ClosedFaceLoop>();
        public List<ClosedFaceLoop> OpeningsAndSideHolesTop { get; set; } = new List<ClosedFaceLoop>();
        public List<ClosedFaceLoop> OpeningsAndSideHolesLeft { get; set; } = new List<ClosedFaceLoop>();

        /// <summary>Cuts entered from each side of the element.</summary>
        public List<Cut> CutsTop { get; set; } = new List<Cut>();
        public List<Cut> CutsBottom { get; set; } = new List<Cut>();
        public List<Cut> CutsLeft { get; set; } = new List<Cut>();
        public List<Cut> CutsRight { get; set; } = new List<Cut>();

        /// <summary>Cuts found deep enough to be dimensioned as openings, by the side they open to.</summary>
        public List<Cut> CutsFrontOpenings { get; set; } = new List<Cut>();
        public List<Cut> CutsBackOpenings { get; set; } = new List<Cut>();
        public List<Cut> CutsTopOpenings { get; set; } = new List<Cut>();
        public List<Cut> CutsBottomOpenings { get; set; } = new List<Cut>();
        public List<Cut> CutsLeftOpenings { get; set; } = new List<Cut>();
        public List<Cut> CutsRightOpenings { get; set; } = new List<Cut>();

        private IEnumerable<List<Cut>> AllCutLists()
        {
            return new[] { CutsTop, CutsBottom, CutsLeft, CutsRight, CutsFrontOpenings, CutsBackOpenings, CutsTopOpenings, CutsBottomOpenings, CutsLeftOpenings, CutsRightOpenings }
                .Where(l => l != null);
        }

        /// <summary>Measures the depth of every standard cut.</summary>
        public void CalculateDepth()
        {
            foreach (StandartCut cut in AllCutLists().SelectMany(l => l).OfType<StandartCut>())
                cut.CalculateDepth();
        }

        /// <summary>
        /// Marks each face of a cut after the first with the stable representation of the edge it
        /// shares with the face before it.
        /// </summary>
        public void CalculateEdgeJoins()
        {
            Document doc = FacesUtilities.DOCUMENT;
            if (doc == null)
                return;
            foreach (Cut cut in AllCutLists().SelectMany(l => l).Where(c => c.FacesInCut != null))
            {
                for (int i = 1; i < cut.FacesInCut.Count; i++)
                {
                    JoinedFaceInfo join = FacesUtilities.GetAllJoinedFaces(cut.FacesInCut[i - 1], doc)
                        .FirstOrDefault(j => j.JoinedFace.IsEqualTo(cut.FacesInCut[i], doc));
                    if (join != null)
                        cut.FacesInCut[i].EdgeJoinStableRepresentation = join.JoinedFace.EdgeJoinStableRepresentation;
                }
            }
        }

        /// <summary>
        /// Drops the cuts of the given sub type and exact class whose faces span less than minSize
        /// along both directions.
        /// </summary>
        public void FilterOutStandartCutsByItsPointsAndDirectionsSmallerThan(Document doc, XYZ top, XYZ right, double minSize, CutSubType subType, Type cutType)
        {
            bool small(Cut c) => c.GetType() == cutType && c.Info?.SubType == subType &&
                                 Span(c.FacesInCut, top) < minSize && Span(c.FacesInCut, right) < minSize;
            foreach (List<Cut> list in AllCutLists())
                list.RemoveAll(small);
        }

        /// <summary>
        /// Drops the openings and holes whose faces span less than minSize along both directions
        /// (top and right of the view): too small to dimension.
        /// </summary>
        public void FilterOutHolsesAndOpeningsByItsPointsAndDirectionsSmallerThan(Document doc, XYZ top, XYZ right, double minSize)
        {
            bool small(ClosedFaceLoop loop) => Span(loop, top) < minSize && Span(loop, right) < minSize;
            OpeningsAndSideHolesFront.RemoveAll(small);
            OpeningsAndSideHolesTop.RemoveAll(small);
            OpeningsAndSideHolesLeft.RemoveAll(small);
        }

        /// <summary>
        /// Extent of the loop's face edges along the direction, in model space.
        /// </summary>
        private static double Span(ClosedFaceLoop loop, XYZ direction)
        {
            return Span(loop.Faces, direction);
        }

        private static double Span(List<FaceAndReference> faces, XYZ direction)
        {
            var d = direction.Normalize();
            var values = faces.Where(f => f.Face != null)
                .SelectMany(f => f.Face.EdgeLoops.Cast<EdgeArray>().SelectMany(l => l.Cast<Edge>())
                    .SelectMany(e => e.Tessellate()).Select(p => (f.T ?? Transform.Identity).OfPoint(p).DotProduct(d)))
                .ToList();
            return values.Count == 0 ? 0 : values.Max() - values.Min();
        }
    }
}
