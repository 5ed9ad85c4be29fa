/*
 * Checks the single-element framing measurer and a comparer for line directions. FramingInSection
 * builds a section view at scale 20 that becomes the active view, two dimension types and a 10 x
 * 0.5 x 1 ft beam. It then points the rule's dimension type at the one named Framing before it
 * builds the measurer. The tests then check which faces the created dimensions use, which side
 * they are placed on and which type they get, and that a rule that does not measure adds nothing.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using Xunit;

namespace TelvaVia.Tests
{
    public class FramingDimensioningTests
    {
        // A 10 ft beam along X, 0.5 ft wide and 1 ft high, seen in a section looking along +Y.
        private static (Document doc, FamilyInstance beam, DimensionType type, SingleElementMeasurerGeneric measurer) FramingInSection(ElementMeasureRule rule)
        {
            var doc = new Document();
            // The measurer gets no view directly; the active view is the one it works in.
            doc.ActiveView = doc.AddElement(new ViewSection { RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ, ViewDirection = -XYZ.BasisY, Scale = 20 });
            var type = doc.AddElement(new DimensionType { Name = "Framing" });
            // A second type exists so that Assert.Same below shows the type was chosen by the
            // rule's id, not by being the only one.
            doc.AddElement(new DimensionType { Name = "Other" });
            var beam = doc.AddElement(new FamilyInstance
            {
                Category = Category.Of(BuiltInCategory.OST_StructuralFraming),
                Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 0.5), new XYZ(10, 0, 0.5))),
                BoundingBox = new BoundingBoxXYZ { Min = new XYZ(0, -0.25, 0), Max = new XYZ(10, 0.25, 1) },
            });
            rule.DimensionType.Id = type.Id;
            var container = new DocumentContainer(new UIDocument(doc));
            return (doc, beam, type, new SingleElementMeasurerGeneric(container, rule, new DimensionTypesRepository(container)));
        }

        private static XYZ NormalOf(Reference r) => ((PlanarFace)r.Target).FaceNormal;

        [Fact]
        public void SingleElementMeasurer_dimensions_framing_between_its_faces_on_the_rule_sides()
        {
            // The Bottom side puts the length below the beam (z < 0), and the Right side puts the
            // height beyond x = 10.
            var rule = new ElementMeasureRule { Measure = true, HorizontalDimensionSide = VerticalDirection.Bottom, VerticalDimensionSide = HorizontalDirection.Right };
            var (doc, beam, type, measurer) = FramingInSection(rule);
            new Transaction(doc, "Test").Start();

            var dimensions = measurer.Measure(beam).ToList();

            Assert.Equal(2, dimensions.Count);
            Assert.All(dimensions, d => Assert.True(doc.Contains(d.Id)));
            Assert.All(dimensions, d => Assert.Same(type, d.DimensionType));
            Assert.All(dimensions.SelectMany(d => d.References), r => Assert.Equal(beam.Id, r.ElementId));

            var length = dimensions[0];
            Assert.Equal(10, length.Value.Value, 9);
            // The references run from the -X end face to the +X end face.
            Assert.Equal(new[] { -1.0, 1.0 }, length.References.Select(r => NormalOf(r).X));
            Assert.True(length.Curve.Evaluate(0, false).Z < 0);

            var height = dimensions[1];
            Assert.Equal(1, height.Value.Value, 9);
            Assert.Equal(new[] { -1.0, 1.0 }, height.References.Select(r => NormalOf(r).Z));
            Assert.True(height.Curve.Evaluate(0, false).X > 10);
        }

        [Fact]
        public void SingleElementMeasurer_creates_nothing_when_the_rule_does_not_measure()
        {
            var (doc, beam, _, measurer) = FramingInSection(new ElementMeasureRule { Measure = false });
            // Clearing the recorded changes here means the final assert covers only the two
            // Measure calls.
            doc.ResetChanges();

            Assert.Empty(measurer.Measure(beam));
            // A null element yields null, not an empty sequence.
            Assert.Null(measurer.Measure(null));
            Assert.Empty(doc.Added);
        }

        [Fact]
        public void ParallelLinesDirectionEqualityComparer_parallel_lines_anywhere_are_equal_crossing_lines_are_not()
        {
            var comparer = new ParallelLinesDirectionEqualityComparer();
            var a = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(3, 4, 0));
            // This line runs along (-6, -8, 0), which is -2 times a's (3, 4, 0): opposite
            // directions count as parallel, and position does not matter.
            var b = Line.CreateBound(new XYZ(10, -5, 2), new XYZ(4, -13, 2));
            // The line runs along (4, 3, 0), a different direction from a, so the two are not
            // equal.
            var c = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(4, 3, 0));

            Assert.True(comparer.Equals(a, b));
            // Equal hash codes are needed wherever Equals returns true, or hash-based collections
            // would keep both lines.
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(b));
            Assert.False(comparer.Equals(a, c));
        }
    }
}
