using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.Extentions.Calculate.Intersections;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Bounding
{
    public static class OrientedXyzBoxUtils
    {
        /// <summary>
        /// The four long edges of a member of type fs laid along line, its width across the
        /// desired facing and its height across the line and the facing.
        /// </summary>
        public static void GetBeamLines(Line line, FamilySymbol fs, XYZ desiredFacingOrienatation,
            out Line line1, out Line line2, out Line line3, out Line line4)
        {
            XYZ facing = desiredFacingOrienatation.Normalize();
            XYZ up = line.Direction.CrossProduct(facing).Normalize();
            XYZ w = facing * (FramingBeamUtils.GetTypeValue(fs, FramingBeamUtils.WidthParameter) / 2);
            XYZ h = up * (FramingBeamUtils.GetTypeValue(fs, FramingBeamUtils.HeightParameter) / 2);
            XYZ s = line.GetEndPoint(0), e = line.GetEndPoint(1);
            line1 = Line.CreateBound(s + w + h, e + w + h);
            line2 = Line.CreateBound(s + w - h, e + w - h);
            line3 = Line.CreateBound(s - w + h, e - w + h);
            line4 = Line.CreateBound(s - w - h, e - w - h);
        }

        /// <summary>True when the box is crossed by the member's axis or by any of its edges.</summary>
        public static bool IsIntersectingBox(OrientedXYZBox box, Line line, Line line1, Line line2, Line line3, Line line4,
            bool includeIntersectionsOnEdge)
        {
            return new[] { line, line1, line2, line3, line4 }
                .Any(l => box.IsIntersecting(l.GetEndPoint(0), l.GetEndPoint(1), includeIntersectionsOnEdge));
        }

        /// <summary>
        /// One box around each ridge node: through the host's whole thickness along the normal,
        /// and the node's size along the wall and up it.
        /// </summary>
        public static List<OrientedXYZBox> GetRidgeBoxes(Document doc, IEnumerable<ProfileNode> nodes, XYZ startToEnd, XYZ normal, FrameHost host)
        {
            var boxes = new List<OrientedXYZBox>();
            XYZ dir = startToEnd.Normalize();
            XYZ n = normal.Normalize();
            XYZ third = n.CrossProduct(dir).Normalize();
            foreach (ProfileNode node in nodes.Where(x => x.IsRidge))
            {
                XYZ p = node.Point.GetXYZ();
                XYZ start = p - third * (node.Size / 2);
                XYZ end = p + third * (node.Size / 2);
                boxes.Add(new OrientedXYZBox(start + n * (host.Width / 2), start - n * (host.Width / 2),
                    end + dir * (node.Size / 2), end - dir * (node.Size / 2), n, dir, true));
            }
            return boxes;
        }
    }
}
