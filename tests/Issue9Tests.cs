using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using Xunit;

namespace TelvaVia.Tests
{
    public class Issue9Tests
    {
        private static FamilyInstance Box(Document doc, XYZ min, XYZ max, BuiltInCategory category = BuiltInCategory.OST_StructuralFraming)
        {
            return doc.AddElement(new FamilyInstance { Category = Category.Of(category), BoundingBox = new BoundingBoxXYZ { Min = min, Max = max } });
        }

        private static List<FaceAndReference> XFaces(Element e) =>
            e.GetBoxSolid().Faces.Cast<PlanarFace>().Where(f => System.Math.Abs(f.FaceNormal.X) > 0.5)
                .Select(f => new FaceAndReference(f, Transform.Identity)).ToList();

        [Fact]
        public void FaceSortComaparer_groups_faces_by_depth_and_returns_priority_then_one_per_group()
        {
            var doc = new Document();
            var a = XFaces(Box(doc, new XYZ(0, 0, 0), new XYZ(10, 1, 1)));   // x=0, x=10
            var b = XFaces(Box(doc, new XYZ(10, 0, 0), new XYZ(12, 1, 1)));  // x=10, x=12
            var all = new List<FaceAndReference> { a[0], a[1], b[0], b[1] };
            var priority = new List<FaceAndReference> { a[0] };

            var result = new FaceSortComaparer(all).Sort(doc, XYZ.BasisX, priority, XYZ.BasisX * 10000, XYZ.Zero, out var groups);

            // three depths; the two faces at x=10 share one group
            Assert.Equal(3, groups.Count);
            Assert.Equal(2, groups.Single(g => g.Value.Count == 2).Value.Count);
            // the priority face first, then x=12, then one face of the x=10 group; the group of the priority face is left out
            Assert.Equal(new[] { 0.0, 12, 10 }, result.Select(x => x.GetOrigin().X).ToArray());
            Assert.Same(a[1], result[2]);
        }

        [Fact]
        public void FacesUtilities_finds_faces_both_ways_along_a_direction_far_end_first_and_the_faces_joined_to_one()
        {
            var doc = new Document();
            var view = new ViewSection();
            doc.AddElement(view);
            var beam = Box(doc, new XYZ(0, 0, 0), new XYZ(10, 1, 2));

            var faces = FacesUtilities.GetPlanarFacesPlusNestedByDirection(view, beam, XYZ.BasisX, out var t, out var allFaces);

            Assert.Equal(6, allFaces.Count);
            Assert.Equal(new[] { 10.0, 0 }, faces.Select(f => f.GetOrigin().X).ToArray());
            var joined = FacesUtilities.GetAllJoinedFaces(faces[0], doc);
            // the four side faces around the end face, each once, each across one of its edges
            Assert.Equal(4, joined.Count);
            Assert.All(joined, j => Assert.Equal(0, System.Math.Round(j.JoinedFace.GetNormal().X, 6)));
            Assert.Equal(4, joined.Select(j => j.JoinedFace.Reference.ConvertToStableRepresentation(doc)).Distinct().Count());
        }
    }
}
