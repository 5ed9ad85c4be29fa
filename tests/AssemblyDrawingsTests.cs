/*
 * Runs the assembly-drawing code against an in-memory Revit document and checks what it creates:
 * face grouping and lookup, dimension chains for openings and rebars, detail-line styles,
 * text-note underlines and annotations, smart-dimension rules read from an XML configuration, and
 * a full assembly update. Each test builds its own Document, and most start a Transaction before
 * the code under test creates elements. Geometry comes from axis-aligned bounding boxes, so every
 * face position is known exactly and each expected value can be worked out from box corners. For
 * example, a 10 ft wall with an opening at x 4..6 gives a chain of 4 + 2 + 4.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements;
using TelvaVia.WorkshopDrawings.TextNote;
using Xunit;

namespace TelvaVia.Tests
{
    public class AssemblyDrawingsTests
    {
        /// <summary>
        /// Adds an element whose only geometry is its bounding box. GetBoxSolid later turns that
        /// box into six planar faces, so min and max fix every face position. The category defaults
        /// to structural framing, which the smart-dimension rule further down matches by category
        /// id.
        /// </summary>
        private static FamilyInstance Box(Document doc, XYZ min, XYZ max, BuiltInCategory category = BuiltInCategory.OST_StructuralFraming)
        {
            return doc.AddElement(new FamilyInstance { Category = Category.Of(category), BoundingBox = new BoundingBoxXYZ { Min = min, Max = max } });
        }

        /// <summary>
        /// Keeps the two end faces, whose normals point along ±X; the test |X| &gt; 0.5 drops the
        /// four side faces, whose normal X is 0. Callers index the result as [0] and [1] and read
        /// [0] as the face at the box's minimum x.
        /// </summary>
        private static List<FaceAndReference> XFaces(Element e) =>
            e.GetBoxSolid().Faces.Cast<PlanarFace>().Where(f => System.Math.Abs(f.FaceNormal.X) > 0.5)
                .Select(f => new FaceAndReference(f, Transform.Identity)).ToList();

        [Fact]
        public void FaceSortComaparer_groups_faces_by_depth_and_returns_priority_then_one_per_group()
        {
            var doc = new Document();
            // The two boxes touch at x=10, so this face set spans three depths along X: 0, 10 and
            // 12.
            var a = XFaces(Box(doc, new XYZ(0, 0, 0), new XYZ(10, 1, 1)));   // x=0, x=10
            var b = XFaces(Box(doc, new XYZ(10, 0, 0), new XYZ(12, 1, 1)));  // x=10, x=12
            var all = new List<FaceAndReference> { a[0], a[1], b[0], b[1] };
            // The face at x=0 is the priority face; its group holds only itself.
            var priority = new List<FaceAndReference> { a[0] };

            // The groups output pairs each depth with the list of faces found there, which is why
            // the asserts read g.Value.Count.
            var result = new FaceSortComaparer(all).Sort(doc, XYZ.BasisX, priority, XYZ.BasisX * 10000, XYZ.Zero, out var groups);

            // three depths; the two faces at x=10 share one group
            Assert.Equal(3, groups.Count);
            // Only the x=10 depth holds two faces, one from each box.
            Assert.Equal(2, groups.Single(g => g.Value.Count == 2).Value.Count);
            // the priority face first, then x=12, then one face of the x=10 group; the group of the priority face is left out
            Assert.Equal(new[] { 0.0, 12, 10 }, result.Select(x => x.GetOrigin().X).ToArray());
            // Assert.Same checks that the x=10 group is represented by a[1], the very input
            // instance, and not by b[0] or by a copy.
            Assert.Same(a[1], result[2]);
        }

        [Fact]
        public void FacesUtilities_finds_faces_both_ways_along_a_direction_far_end_first_and_the_faces_joined_to_one()
        {
            // The beam is 10 ft along X, 1 ft deep and 2 ft high, and is shown in a section view
            // that the document holds.
            var doc = new Document();
            var view = new ViewSection();
            doc.AddElement(view);
            var beam = Box(doc, new XYZ(0, 0, 0), new XYZ(10, 1, 2));

            // The transform t is returned but not checked here. allFaces collects all six box
            // faces, while the return value keeps only the two faces lying along ±X, ordered x=10
            // then x=0.
            var faces = FacesUtilities.GetPlanarFacesPlusNestedByDirection(view, beam, XYZ.BasisX, out var t, out var allFaces);

            Assert.Equal(6, allFaces.Count);
            Assert.Equal(new[] { 10.0, 0 }, faces.Select(f => f.GetOrigin().X).ToArray());
            // faces[0] is the end face at x=10; the joined faces are looked up through the
            // document.
            var joined = FacesUtilities.GetAllJoinedFaces(faces[0], doc);
            // the four side faces around the end face, each once, each across one of its edges
            Assert.Equal(4, joined.Count);
            // Rounding to 6 places absorbs floating noise in the normals. A joined face with any X
            // component would be the opposite end face, and that face shares no edge with this
            // one.
            Assert.All(joined, j => Assert.Equal(0, System.Math.Round(j.JoinedFace.GetNormal().X, 6)));
            // Counting distinct stable representations, rather than list entries, catches the same
            // side face being returned twice through different references.
            Assert.Equal(4, joined.Select(j => j.JoinedFace.Reference.ConvertToStableRepresentation(doc)).Distinct().Count());
        }
    
        /// <summary>
        /// Single throws when a solid has no face with the given normal or has more than one, so
        /// each call both finds the face and checks that it is unique.
        /// </summary>
        private static FaceAndReference FaceOf(Solid s, XYZ normal) =>
            new FaceAndReference(s.Faces.Cast<PlanarFace>().Single(f => f.FaceNormal.IsAlmostEqualTo(normal)), Transform.Identity);

        /// <summary>A wall 10 x 3 ft seen from the front with a 2 x 1 ft opening through it (x 4..6, z 0.5..1.5), nearer its bottom;
        /// the opening's lining faces are faces of the wall.</summary>
        private static (OpeningAndHolesDimensionManagerV2 manager, ViewSection view, Line bottom, Line right) WallWithOpening(bool bottomOn)
        {
            var doc = new Document();
            // The transaction stays open for the rest of the test, so the dimensions the manager
            // creates are made inside it.
            new Transaction(doc, "Test").Start();
            // The view looks along -Y with X to the right and Z up. Wall length therefore maps to
            // the view's width, wall height to its height, and the y=0 face faces the viewer.
            var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ });
            var wall = doc.AddElement(new Wall { BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(10, 0.5, 3) } });
            var wallSolid = wall.GetBoxSolid();
            // The hole box runs through the full wall thickness (y 0..0.5) and is built with the
            // wall as its owner.
            var hole = Solid.CreateBox(new XYZ(4, 0, 0.5), new XYZ(6, 0.5, 1.5), wall);
            // The lining faces are listed around the loop: left (-X), bottom (-Z), right (+X), top
            // (+Z).
            var lining = new List<FaceAndReference> { FaceOf(hole, XYZ.BasisX.Negate()), FaceOf(hole, XYZ.BasisZ.Negate()), FaceOf(hole, XYZ.BasisX), FaceOf(hole, XYZ.BasisZ) };
            var ec = new ElementCuts();
            ec.OpeningsAndSideHolesFront.Add(new ClosedFaceLoop(lining, true, Transform.Identity, TypeOfCut.Opening, PositionType.Front, null));
            var config = MainConfig.GetConfig();
            // Both priorities are appended to what GetConfig returns. Front is always on, and
            // bottomOn alone decides the Bottom entry, which is the only difference between the
            // two opening tests.
            config.Settings.MainElementPriorities.Priorities.Add(new PriorityItemOnOff<ElementSide>(ElementSide.Front, true));
            config.Settings.MainElementPriorities.Priorities.Add(new PriorityItemOnOff<ElementSide>(ElementSide.Bottom, bottomOn));
            // The left wall side is at x=0 and the right one at x=10; these bound the width chain.
            var leftRight = new List<FaceAndReference> { FaceOf(wallSolid, XYZ.BasisX.Negate()), FaceOf(wallSolid, XYZ.BasisX) };
            // the sides as the caller finds them: first the one lying farthest back along the direction
            var topBottom = new List<FaceAndReference> { FaceOf(wallSolid, XYZ.BasisZ.Negate()), FaceOf(wallSolid, XYZ.BasisZ) };
            // The visibility filter is built over the same priority list that was just filled, so
            // the Bottom switch reaches the manager both through this filter and through config.
            var manager = new OpeningAndHolesDimensionManagerV2(new TelvaVia.ElementUtils.GeometryUtils.CopiedGeometryHelper(wall, view, false),
                ec, leftRight, new VisibilityFilter(config.Settings.MainElementPriorities), view, config, null, topBottom);
            // The placement lines returned are bottom, a horizontal line at z=-1 below the wall,
            // and right, a vertical line at x=11 beyond the wall's right end.
            return (manager, view, Line.CreateBound(new XYZ(0, 0, -1), new XYZ(10, 0, -1)), Line.CreateBound(new XYZ(11, 0, 0), new XYZ(11, 0, 3)));
        }

        /// <summary>
        /// Rounding to 6 places lets computed lengths such as 3.9999999999 compare equal to 4.
        /// </summary>
        private static double[] Segments(Dimension d) => d.Segments.Select(x => System.Math.Round(x.Value.Value, 6)).ToArray();

        [Fact]
        public void OpeningAndHolesDimensionManagerV2_dimensions_an_opening_in_a_wall_from_the_wall_sides()
        {
            var (manager, view, bottom, right) = WallWithOpening(bottomOn: true);
            // The opening's centre is at z=1. It lies 2 ft from the bottom line (z=-1) and 3 ft
            // from this top line (z=4), which is what decides the side.
            var top = Line.CreateBound(new XYZ(0, 0, 4), new XYZ(10, 0, 4));

            var width = manager.CreateWidth(null, view, XYZ.BasisX, top, bottom, null, DimensionableItemType.Opening);
            // Height is given the same right line for both of its sides.
            var height = manager.CreateHeight(null, view, XYZ.BasisZ, right, right, null, DimensionableItemType.Opening);

            // the chain goes on the line nearer to the opening; wall left side, opening sides, wall right side: 4 + 2 + 4 along the bottom line
            var w = Assert.Single(width.BottomOrRightDimensions);
            Assert.Empty(width.TopOrLeftDimensions);
            // The segments run 0..4, 4..6 and 6..10, and together they add up to the wall length
            // of 10.
            Assert.Equal(new[] { 4.0, 2, 4 }, Segments(w.Dimension));
            Assert.Equal(DimensioningType.Openings, w.DimensionType);
            Assert.Equal(view.Id, w.Dimension.OwnerViewId);
            // The origin lies at z=-1, which shows that the chain sits on the bottom line and not
            // on the top one.
            Assert.Equal(-1, w.Dimension.Origin.Z, 6);
            // bottom, opening bottom and top, wall top: 0.5 + 1 + 1.5 on the right line
            var h = Assert.Single(height.BottomOrRightDimensions);
            // The segments run 0..0.5, 0.5..1.5 and 1.5..3, which together give the wall height of
            // 3.
            Assert.Equal(new[] { 0.5, 1, 1.5 }, Segments(h.Dimension));
        }

        [Fact]
        public void OpeningAndHolesDimensionManagerV2_with_bottom_off_makes_no_width_chain_for_an_enclosed_opening_but_still_its_height()
        {
            var (manager, view, bottom, right) = WallWithOpening(bottomOn: false);

            // Both placement lines are the bottom line here. With Bottom switched off, neither
            // side of the width pair gets a chain.
            var width = manager.CreateWidth(null, view, XYZ.BasisX, bottom, bottom, null, DimensionableItemType.Opening);
            var height = manager.CreateHeight(null, view, XYZ.BasisZ, right, right, null, DimensionableItemType.Opening);

            Assert.Empty(width.BottomOrRightDimensions.Concat(width.TopOrLeftDimensions));
            Assert.Single(height.BottomOrRightDimensions);
        }
    
        [Fact]
        public void DetailLineStyleSetter_gives_a_detail_line_the_line_style_named_after_the_dimension_type_when_there_is_one()
        {
            var doc = new Document();
            // The style's category is a subcategory of Lines whose name matches the style name;
            // this is the pair the setter looks up by dimension-type name.
            var style = doc.AddElement(new GraphicsStyle { Name = "Dim 2.5", GraphicsStyleCategory = new Category(BuiltInCategory.OST_Lines, "Dim 2.5") { Parent = Category.Of(BuiltInCategory.OST_Lines) } });
            var named = doc.AddElement(new DetailCurve());
            var other = doc.AddElement(new DetailCurve());
            var setter = new DetailLineStyleSetter(doc);

            setter.SetDetailLineStyleIfNeeded(named, "Dim 2.5");
            // No style is named "Dim 3.5", so this call finds nothing to apply. It must not throw,
            // and it leaves the line's style unset.
            setter.SetDetailLineStyleIfNeeded(other, "Dim 3.5");

            Assert.Same(style, named.LineStyle);
            Assert.Null(other.LineStyle);
        }

        [Fact]
        public void RebarImageService_makes_the_image_of_the_one_rebar_of_the_selected_host()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var host = Box(doc, XYZ.Zero, new XYZ(10, 1, 1));
            // The straight bar runs inside the host from x 0.1 to 9.9.
            var rebar = Autodesk.Revit.DB.Structure.Rebar.CreateStraight(doc, host, new XYZ(0.1, 0.5, 0.1), new XYZ(9.9, 0.5, 0.1), XYZ.BasisY);
            // The selection holds only the host, so the service has to find the rebar through its
            // host.
            new Autodesk.Revit.UI.UIDocument(doc).Selection.SetElementIds(new List<ElementId> { host.Id });
            // The image is expected in a Tmp folder under the application-data tool folder and is
            // named after the rebar's UniqueId.
            var file = System.IO.Path.Combine(TelvaVia.Utilities.AppDomainUtils.ApplicationData.GetFolderInApplicationDataAndToolFolder("Tmp", true), "Rebar_" + rebar.UniqueId + ".png");

            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, new TelvaVia.Revit.SmartAssemblies.TMP.Rebars.RebarImageService(doc, false).GenerateRebarImagesForHost());

            Assert.True(System.IO.File.Exists(file));
            // The image is deleted so that a later run cannot pass on an image left over from this
            // one.
            System.IO.File.Delete(file);
        }

        [Fact]
        public void RebarDimensionManager_dimensions_a_straight_bar_seen_along_its_length()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ });
            var beam = Box(doc, XYZ.Zero, new XYZ(10, 1, 1));
            // The bar runs from x 0.1 to 9.9 at z 0.2, so its length is 9.8 ft.
            var rebar = Autodesk.Revit.DB.Structure.Rebar.CreateStraight(doc, beam, new XYZ(0.1, 0.5, 0.2), new XYZ(9.9, 0.5, 0.2), XYZ.BasisY);
            // The bar's set is given the id of a RebarShape element that exists in the document.
            rebar.Bars.RebarShapeId = doc.AddElement(new Autodesk.Revit.DB.Structure.RebarShape()).Id;
            // The beam's bounding planes in this view; the second result is discarded.
            var planes = new TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing.ElementBoundingPlanes(beam, view).GetBoundingPlanes(out _);
            var settings = new SmartAssembliesSettingsVM();
            settings.RebarSettings.SingleBarInView.DistancesBetweenRebars = true;
            // Along(z) is a horizontal line over the beam's length at height z; Up(x) is a
            // vertical line over its height at position x.
            Line Along(double z) => Line.CreateBound(new XYZ(0, 0, z), new XYZ(10, 0, z));
            Line Up(double x) => Line.CreateBound(new XYZ(x, 0, 0), new XYZ(x, 0, 1));
            // The placement lines surround the 10 x 1 beam: above at z=2, below at z=-1, left at
            // x=-1 and right at x=11. Both host-face lists are empty.
            var manager = new TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars.RebarDimensionManager(
                Along(2), Along(-1), Up(-1), Up(11), planes, settings.RebarSettings, new List<FaceAndReference>(), new List<FaceAndReference>(), null, settings);

            // Containers, single bars and bars in a system are passed as separate lists; only the
            // list of single bars has an entry here.
            manager.DimensionRebars(new List<Autodesk.Revit.DB.Structure.RebarContainer>(), new List<Autodesk.Revit.DB.Structure.Rebar> { rebar },
                new List<Autodesk.Revit.DB.Structure.RebarInSystem>(), view, out var width, out var height);

            // seen along its length the bar is measured between the lines across its two ends: 9.8 ft, in the view, on the width pair
            Assert.Empty(height.TopOrLeftDimensions.Concat(height.BottomOrRightDimensions));
            var d = Assert.Single(width.TopOrLeftDimensions.Concat(width.BottomOrRightDimensions)).Dimension;
            // 9.9 - 0.1 = 9.8; the dimension spans only the bar, not the beam's 10 ft.
            Assert.Equal(9.8, d.Value.Value, 6);
            Assert.Equal(view.Id, d.OwnerViewId);
            // Every reference belongs to the rebar, which matches the empty host-face lists given
            // to the manager.
            Assert.All(d.References.Cast<Reference>(), r => Assert.Equal(rebar.Id, r.ElementId));
        }

        [Fact]
        public void TexNoteUnderlinePlacer_underlines_the_notes_of_the_sides_asked_for_by_the_widest_note_and_returns_the_notes()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            // Scale 50 multiplies the underline length checked below.
            var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ, Scale = 50 });
            var beam = Box(doc, XYZ.Zero, new XYZ(10, 1, 1));
            var solid = beam.GetBoxSolid();
            var ra = new ReferenceArray();
            ra.Append(FaceOf(solid, XYZ.BasisX.Negate()).Face.Reference);
            ra.Append(FaceOf(solid, XYZ.BasisX).Face.Reference);
            // The dimension spans the beam's two end faces at z=2; each note refers to it.
            var dim = doc.Create.NewDimension(view, Line.CreateBound(new XYZ(0, 0, 2), new XYZ(10, 0, 2)), ra);
            // Every note is placed at (-1, 0, 2), to the left of the dimension's start.
            Autodesk.Revit.DB.TextNote Note(string text) => Autodesk.Revit.DB.TextNote.Create(doc, view.Id, new XYZ(-1, 0, 2), text, ElementId.InvalidElementId);
            // Both top notes are anchored at this corner, the left end of the dimension line, and
            // their underlines start here.
            var corner = new XYZ(0, 0, 2);
            // The fourth argument is the note width that the test treats as the note's size: "bb"
            // at 0.02 is the widest of the top notes.
            var notes = new List<TextNoteExtendedInfo>
            {
                new TextNoteExtendedInfo(Note("a"), corner, XYZ.BasisX.Negate(), 0.01, PositionType.Top, "Linear", dim),
                new TextNoteExtendedInfo(Note("bb"), corner, XYZ.BasisX.Negate(), 0.02, PositionType.Top | PositionType.Left, "Linear", dim),
                new TextNoteExtendedInfo(Note("c"), new XYZ(-1, 0, 0), XYZ.BasisZ, 0.01, PositionType.Left, "Linear", dim),
            };
            var settings = new SmartAssembliesSettingsVM();
            settings.DimesnionPrioritys.NotePositioningSettings.PutNoteUnderlines = true;
            // Underlines are switched on, and only the top side is asked for; the left side stays
            // off, so note "c" gets no line.
            settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineTop = true;

            // The returned list mixes the new detail lines with the text notes, which is why the
            // asserts filter it by type.
            var created = new TexNoteUnderlinePlacer(view, settings, notes, new DetailLineStyleSetter(doc)).CreateTextNoteLines();

            // the two top notes (the second is Top and Left: Top first) get lines as long as the widest, less the fixed offset, at the view's scale;
            // the left side is not asked for
            var lines = created.OfType<DetailLine>().ToList();
            Assert.Equal(2, lines.Count);
            Assert.All(lines, l =>
            {
                Assert.Equal(view.Id, l.OwnerViewId);
                Assert.True(l.GeometryCurve.GetEndPoint(0).IsAlmostEqualTo(corner));
                // Both lines share one length, taken from the widest note (0.02) rather than each
                // note's own width, then reduced and multiplied by the view scale of 50.
                Assert.Equal((0.02 - 0.007106540508059268) * 50, l.GeometryCurve.Length, 6);
                // The lines run from the corner toward -X, the direction given for both top notes.
                Assert.True(l.GeometryCurve.GetEndPoint(1).X < 0);
            });
            // Every input note is returned in input order, including "c", which got no line.
            Assert.Equal(notes.Select(n => n.TNote.Id), created.OfType<Autodesk.Revit.DB.TextNote>().Select(n => n.Id));
        }
            [Fact]
        public void Smart_dimensions_rule_of_the_configuration_in_use_dimensions_a_framing_element_into_the_assembly_view_rows()
        {
            // The configuration root is static, so it is saved here and restored in finally.
            string oldRoot = TelvaVia.Revit.FramingExtensions4D.Classes.Utils.ConfigurationRepositoryPathUtils.RootFolder;
            // A fresh GUID folder keeps runs from reading each other's configuration files.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "assemblydrawings-" + System.Guid.NewGuid().ToString("N"));
            try
            {
                TelvaVia.Revit.FramingExtensions4D.Classes.Utils.ConfigurationRepositoryPathUtils.RootFolder = root;
                // The repository folder is worked out from the root set just above, so the file
                // written next lands where the helper reads.
                string folder = TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration.SmartDimensionsInSmartAssembliesConfigurationRepository.GetPathWithoutMetricImperialPrefix();
                System.IO.Directory.CreateDirectory(folder);
                var doc = new Document();
                new Transaction(doc, "Test").Start();
                var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ });
                var beam = Box(doc, XYZ.Zero, new XYZ(10, 0.5, 2));
                // The rule matches by category: the numeric BuiltInCategory id of structural
                // framing, written as a string, which is the beam's category.
                var rule = new MeasurementSettingsFromDimensionConfig { RuleCategory = ((int)BuiltInCategory.OST_StructuralFraming).ToString() };
                rule.Rule.Measure = true;
                // The length dimension is placed on the top side; no vertical side is set in the
                // rule.
                rule.Rule.HorizontalDimensionSide = TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations.VerticalDirection.Top;
                // The rule list is serialized as XML into Framing.xml in that folder.
                using (var file = System.IO.File.Create(System.IO.Path.Combine(folder, "Framing.xml")))
                    new System.Xml.Serialization.XmlSerializer(typeof(List<MeasurementSettingsFromDimensionConfig>)).Serialize(file, new List<MeasurementSettingsFromDimensionConfig> { rule });
                // The configuration named "Framing", the file written above, becomes the one in
                // use.
                SmartDimensionConfigurationRepository.SetConfigurationInUse(folder, "Framing");
                var settings = new SmartAssembliesSettingsVM();
                settings.SmartDimensionSettings.UseSmartDimensionCofiguration = true;
                // Top starts with one placeholder that has no dimension yet and is typed
                // SmartDimensions; the helper fills the rows around it.
                var top = new List<DimensionInfo> { new DimensionInfo(null, DimensioningType.SmartDimensions) };
                var bottom = new List<DimensionInfo>();
                var left = new DimensionsPair(new List<DimensionInfo>(), new List<DimensionInfo>());
                var right = new DimensionsPair(new List<DimensionInfo>(), new List<DimensionInfo>());
                Line topLine = Line.CreateBound(new XYZ(0, 0, 4), new XYZ(10, 0, 4));

                new TelvaVia.Revit.SmartAssemblies.SmartDimensions.SmartAssembliesToSmartDimensionsHellper(new DimensionSettingsPersister(), view, null)
                    .PlaceSmartDimensionsInPlaceholders(view, top, bottom, left, right, topLine,
                        Line.CreateBound(new XYZ(0, 0, -2), new XYZ(10, 0, -2)), Line.CreateBound(new XYZ(-2, 0, 0), new XYZ(-2, 0, 2)),
                        Line.CreateBound(new XYZ(12, 0, 0), new XYZ(12, 0, 2)), beam, settings, out var persister);

                // After the call the top list holds the created width dimension, flagged
                // IsSmartDimensionsDimension, and the placeholder, still last and still without a
                // dimension.
                DimensionInfo width = top.Single(x => x.IsSmartDimensionsDimension);
                Assert.Equal(10, width.Dimension.Value.Value, 6);
                // It lies on the top line at z=4, as the rule's Top side asks.
                Assert.Equal(4, width.Dimension.Origin.Z, 6);
                Assert.Null(top.Last().Dimension);
                // The 2 ft height lands in the TopOrLeft list of the left pair, since no vertical
                // side was given.
                Assert.Equal(2, left.TopOrLeftDimensions.Single().Dimension.Value.Value, 6);
                // The persister returned by the helper records both created dimensions, the length
                // and the height.
                Assert.Equal(2, persister.GetDimensions().Count);
            }
            finally
            {
                TelvaVia.Revit.FramingExtensions4D.Classes.Utils.ConfigurationRepositoryPathUtils.RootFolder = oldRoot;
                // The directory is deleted recursively, and only if it exists, because a failure
                // before CreateDirectory leaves nothing to remove.
                if (System.IO.Directory.Exists(root)) System.IO.Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AssemblyDimensionManager_dimensions_the_length_and_height_of_a_one_beam_assembly_through_its_faces()
        {
            var doc = new Document();
            var beam = Box(doc, XYZ.Zero, new XYZ(10, 0.5, 2));
            var settings = new SmartAssembliesSettingsVM();
            var conf = new DefaultWorkShopmanager();
            // The front elevation view item is linked to the settings object through its GUID,
            // which ties the view to these dimension settings.
            conf.AssemblyViewsConfig.AssemblyViewConfigItems.Add(new AssemblyViewConfigItem
            {
                ViewName = "Front", AssemblieViewType = RevitAssemblyViewType.ElevationFront,
                DimensioningTemplate = new DimensioningTemplate { DimensioningGUID = new DimensioningGUID { GUID = settings.GUID } },
            });
            var tr = new Transaction(doc, "update");
            tr.Start();
            // The assembly is created from the single beam, with name A1 and direction BasisY; it
            // comes back through the out parameter.
            new AssemblyCreator(doc, null, n => true, true, false, "create", conf, null).CreateAssemblyFromElements(beam, "A1", XYZ.BasisY, out var assembly);
            // The instance configuration, with the settings, is stored on the assembly so that the
            // updater can find it.
            AssemblyInfo.PersistAsOriginal(assembly, new AssemblyViewInstanceConfig { Configuration = conf, DimensionConfigurations = { settings }, IsInstanceConfiguration = true });
            // Single asserts that creating the assembly made exactly one section view.
            var view = doc.Elements.OfType<ViewSection>().Single();
            // Update runs the updater and returns only the dimensions owned by the assembly view.
            List<Dimension> Update()
            {
                AssmeblyUpdater.Update(assembly, tr, null);
                return doc.Elements.OfType<Dimension>().Where(d => d.OwnerViewId == view.Id).ToList();
            }

            var dims = Update();
            // The beam is 10 ft long and 2 ft high, so these two values must appear among the
            // view's dimensions.
            Assert.Contains(dims, d => System.Math.Abs(d.Value.GetValueOrDefault() - 10) < 1e-6);
            Assert.Contains(dims, d => System.Math.Abs(d.Value.GetValueOrDefault() - 2) < 1e-6);
            Assert.All(dims.SelectMany(d => d.References.Cast<Reference>()), r => Assert.Equal(beam.Id, r.ElementId));
            // A second update must leave the same number of dimensions; they are not added again
            // on each run.
            Assert.Equal(dims.Count, Update().Count);
            // The update reuses the existing view rather than making a new one.
            Assert.Same(view, doc.Elements.OfType<ViewSection>().Single());
        }

        [Fact]
        public void Annotater_writes_the_priority_comment_with_marks_and_a_smart_dimension_rule_formula_beside_the_dimensions()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var view = doc.AddElement(new ViewSection { ViewDirection = XYZ.BasisY.Negate(), RightDirection = XYZ.BasisX, UpDirection = XYZ.BasisZ, Scale = 50 });
            var beam = doc.AddElement(new FamilyInstance { Category = Category.Of(BuiltInCategory.OST_StructuralFraming), BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(10, 1, 2) } });
            // The beam's Mark parameter, B1, supplies the marks that appear in both notes.
            beam.SetParameter("Mark", "B1", BuiltInParameter.ALL_MODEL_MARK);
            var ends = beam.GetBoxSolid().Faces.Cast<PlanarFace>().Where(f => System.Math.Abs(f.FaceNormal.X) > 0.5).ToList();
            // Row(z) dimensions the beam's two end faces along a line at height z.
            Dimension Row(double z)
            {
                var ra = new ReferenceArray();
                ends.ForEach(f => ra.Append(f.Reference));
                return doc.Create.NewDimension(view, Line.CreateBound(new XYZ(0, 0, z), new XYZ(10, 0, z)), ra);
            }
            var bottom = new DimensionInfo(Row(-1), DimensioningType.TotalWidth, new[] { beam }, PositionType.Bottom);
            // Only the top row carries a rule category id, so only its text comes from the rule
            // stored on the dimension.
            var top = new DimensionInfo(Row(3), DimensioningType.TotalWidth, new[] { beam }, PositionType.Top) { SmartDimensionsRuleCategoryId = ((int)BuiltInCategory.OST_StructuralFraming).ToString() };
            var rule = new MeasurementSettingsFromDimensionConfig();
            // With one element marked B1, the formula gives "1 x B1".
            rule.TextNoteData.MainTextNoteSettings.Formula = "[Count] x [Mark]";
            new DimensionSettingsPersister().SetValue(top.Dimension, rule);
            var settings = new SmartAssembliesSettingsVM();
            // The total-dimension priority asks for a note with the comment "Overall".
            // MarkComments adds the marks, which gives "Overall B1" for the bottom row.
            settings.DimesnionPrioritys.Priority.Add(new PriorityItemOnOff<DimensionableItemType>(DimensionableItemType.TotalDimenison, true) { CreateNote = true, Comment = "Overall" });
            settings.DimesnionPrioritys.MarkComments = true;
            // Offset 0.01 at scale 50 gives 0.5 ft: the bottom note sits at 10 + 0.5 = 10.5 and
            // the top note at 0 - 0.5 = -0.5.
            settings.DimesnionPrioritys.Offset = 0.01;
            // The planes bound the beam in the view: x=0, x=10, z=2 and z=0.
            var planes = new FourBoundingPlanes(Plane.CreateByNormalAndOrigin(XYZ.BasisX, XYZ.Zero), Plane.CreateByNormalAndOrigin(XYZ.BasisX, new XYZ(10, 0, 0)),
                Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, 2)), Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero));

            // The delegate gives the elements a dimension measures; it is the source of the marks
            // and of the count.
            var notes = new SmartAssembliesDefaultTextNoteAnnotater(planes, planes, settings, doc.AddElement(new TextNoteType { Name = "2.5" }), view,
                    d => d.GetElements().ToList(), null)
                .CreateTextNotes(new[] { bottom, top }.ToList(), DimensioningType.TotalWidth, DimensionableItemType.TotalDimenison);

            // bottom: the comment and the marks, from the right end, offset 0.01 * 50 to the right; top (not flipped): the rule's formula, from the left end
            Assert.Equal(new[] { PositionType.Bottom, PositionType.Top }, notes.Select(n => n.SimplifiedPosition).ToArray());
            Assert.Equal(new[] { "Overall B1", "1 x B1" }, notes.Select(n => n.TNote.Text).ToArray());
            Assert.True(notes[0].TNote.Coord.IsAlmostEqualTo(new XYZ(10.5, 0, -1)));
            Assert.True(notes[1].TNote.Coord.IsAlmostEqualTo(new XYZ(-0.5, 0, 3)));
            // The top note is right-aligned, so its text ends at -0.5 and extends away from the
            // beam's left end.
            Assert.Equal(HorizontalTextAlignment.Right, notes[1].TNote.HorizontalAlignment);
        }
    }
}
