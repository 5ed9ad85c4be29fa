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
            var d = direction.Normalize();
            var values = loop.Faces.Where(f => f.Face != null)
                .SelectMany(f => f.Face.EdgeLoops.Cast<EdgeArray>().SelectMany(l => l.Cast<Edge>())
                    .SelectMany(e => e.Tessellate()).Select(p => (f.T ?? Transform.Identity).OfPoint(p).DotProduct(d)))
                .ToList();
            return values.Count == 0 ? 0 : values.Max() - values.Min();
        }
    }
}
