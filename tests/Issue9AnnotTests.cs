using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments;
using TelvaVia.WorkshopDrawings.TextNote;
using Xunit;

namespace TelvaVia.Tests
{
    public class Issue9AnnotTests
    {
        [Fact]
        public void Annotater_writes_the_priority_comment_with_marks_and_a_smart_dimension_rule_formula_beside_the_dimensions()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ, Scale = 50 });
            var beam = doc.AddElement(new FamilyInstance { Category = Category.Of(BuiltInCategory.OST_StructuralFraming), BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(10, 1, 2) } });
            beam.SetParameter("Mark", "B1", BuiltInParameter.ALL_MODEL_MARK);
            var ends = beam.GetBoxSolid().Faces.Cast<PlanarFace>().Where(f => System.Math.Abs(f.FaceNormal.X) > 0.5).ToList();
            Dimension Row(double z)
            {
                var ra = new ReferenceArray();
                ends.ForEach(f => ra.Append(f.Reference));
                return doc.Create.NewDimension(view, Line.CreateBound(new XYZ(0, 0, z), new XYZ(10, 0, z)), ra);
            }
            var bottom = new DimensionInfo(Row(-1), DimensioningType.TotalWidth, new[] { beam }, PositionType.Bottom);
            var top = new DimensionInfo(Row(3), DimensioningType.TotalWidth, new[] { beam }, PositionType.Top) { SmartDimensionsRuleCategoryId = ((int)BuiltInCategory.OST_StructuralFraming).ToString() };
            var rule = new MeasurementSettingsFromDimensionConfig();
            rule.TextNoteData.MainTextNoteSettings.Formula = "[Count] x [Mark]";
            new DimensionSettingsPersister().SetValue(top.Dimension, rule);
            var settings = new SmartAssembliesSettingsVM();
            settings.DimesnionPrioritys.Priority.Add(new PriorityItemOnOff<DimensionableItemType>(DimensionableItemType.TotalDimenison, true) { CreateNote = true, Comment = "Overall" });
            settings.DimesnionPrioritys.MarkComments = true;
            settings.DimesnionPrioritys.Offset = 0.01;
            var planes = new FourBoundingPlanes(Plane.CreateByNormalAndOrigin(XYZ.BasisX, XYZ.Zero), Plane.CreateByNormalAndOrigin(XYZ.BasisX, new XYZ(10, 0, 0)),
                Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, 2)), Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero));

            var notes = new SmartAssembliesDefaultTextNoteAnnotater(planes, planes, settings, doc.AddElement(new TextNoteType { Name = "2.5" }), view,
                    d => d.GetElements().ToList(), null)
                .CreateTextNotes(new[] { bottom, top }.ToList(), DimensioningType.TotalWidth, DimensionableItemType.TotalDimenison);

            // bottom: the comment and the marks, from the right end, offset 0.01 * 50 to the right; top (not flipped): the rule's formula, from the left end
            Assert.Equal(new[] { PositionType.Bottom, PositionType.Top }, notes.Select(n => n.SimplifiedPosition).ToArray());
            Assert.Equal(new[] { "Overall B1", "1 x B1" }, notes.Select(n => n.TNote.Text).ToArray());
            Assert.True(notes[0].TNote.Coord.IsAlmostEqualTo(new XYZ(10.5, 0, -1)));
            Assert.True(notes[1].TNote.Coord.IsAlmostEqualTo(new XYZ(-0.5, 0, 3)));
            Assert.Equal(HorizontalTextAlignment.Right, notes[1].TNote.HorizontalAlignment);
        }
    }
}
