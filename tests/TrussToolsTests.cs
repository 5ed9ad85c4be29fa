/*
 * Runs truss commands through Program.Run against XML models from example/RevitHost, resolved from
 * this source file's compile-time path. Open loads a model, sets the selection, queues pick
 * answers and builds the UIApplication, so each test calls it first, directly or through the
 * message-checking Run. Results are read from the command's message, the document's Added, Deleted
 * and Modified id lists, and the sorted Y positions of the truss instances.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitHost;
using TelvaVia.Revit.TrussRT;
using TelvaVia.Revit.TrussRT.Commands;
using WindowsInput;
using WindowsInput.Native;
using Xunit;

namespace TelvaVia.Tests
{
    /// <summary>Part 008's truss tools, run as Revit runs them on the host example's truss model, and on its grid model: trusses
    /// beside, at and beyond the grid's places, a sloped top beam.</summary>
    public class TrussToolsTests
    {
        /// <summary>
        /// These are set by Open and replaced on each call. Helpers such as Get and TrussYs use
        /// them, so they only work after Open.
        /// </summary>
        private Document doc;
        private UIApplication app;

        /// <summary>Opens example/RevitHost/truss.xml with the given selection and pick answers (ids or points).</summary>
        private void Open(long[] selection, params object[] picks) => Open("truss.xml", selection, picks);

        /// <summary>Opens the named model of example/RevitHost with the given selection and pick answers.</summary>
        private void Open(string model, long[] selection, params object[] picks)
        {
            // The model path is one folder up from this source file's folder, then
            // example/RevitHost. The loader's second output is not used.
            doc = ModelReader.Load(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "example", "RevitHost", model), out _);
            var uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(selection.Select(i => new ElementId(i)).ToList());
            // Picks are queued in the order the command asks for them. Numbers become ElementIds,
            // and other values such as XYZ points are queued as they are.
            foreach (var p in picks) uiDoc.Selection.PickAnswers.Enqueue(p is long id ? new ElementId(id) : p);
            app = new UIApplication(new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = uiDoc };
        }

        /// <summary>
        /// CallerFilePath makes the compiler pass this file's own path, so models are found
        /// wherever the tests run from.
        /// </summary>
        private static string SourceFile([CallerFilePath] string path = "") => path;

        private Result Run<T>(out string message) where T : IExternalCommand => Program.Run(typeof(T), new ExternalCommandData(app), out message);

        /// <summary>
        /// The cast throws if the id is not a FamilyInstance, which surfaces a wrong id at once.
        /// </summary>
        private FamilyInstance Get(long id) => (FamilyInstance)doc.GetElement(new ElementId(id));
        private double Span(long id) => Get(id).LookupParameter("Span").AsDouble();
        /// <summary>
        /// Only instances whose family name starts with TT_Truss count. Null symbols or families
        /// drop out through the "== true" check, and sorting makes the result independent of
        /// creation order.
        /// </summary>
        private double[] TrussYs() => doc.Elements.OfType<FamilyInstance>().Where(f => f.Symbol?.Family?.Name.StartsWith("TT_Truss") == true)
            .Select(f => ((LocationPoint)f.Location).Point.Y).OrderBy(y => y).ToArray();

        [Fact]
        public void Insert3DGridB_places_a_selected_grid_between_the_picked_points()
        {
            // With nothing selected, the grid runs between the two picked points, which are 10
            // apart along Y, hence its length of 10.
            Open(new long[0], new XYZ(50, 0, 10), new XYZ(50, 10, 10));
            Assert.Equal(Result.Succeeded, Run<Insert3DGridB>(out var message));
            var grid = Get(doc.Added.Single());
            Assert.StartsWith(Core.FAMILY_GRID_LEFTPART, grid.Symbol.Family.Name);
            Assert.Equal(10, ((LocationCurve)grid.Location).Curve.Length, 6);
            Assert.Equal(2, grid.LookupParameter("Spacing").AsDouble());
            // The new grid is left selected.
            Assert.Equal(new[] { grid.Id }, app.ActiveUIDocument.Selection.GetElementIds());
        }

        [Fact]
        public void Modify3DGridB_without_a_selected_grid_fails_and_changes_nothing()
        {
            Open(new long[] { 100 });
            Assert.Equal(Result.Failed, Run<Modify3DGridB>(out var message));
            Assert.Contains("Select a 3D grid", message);
            // A failed command must leave the document unmodified.
            Assert.False(doc.IsModified);
        }

        [Fact]
        public void GenerateTrussesB_moves_trusses_to_the_grid_spacing_and_fills_the_free_places()
        {
            Open(new long[] { 200 });
            Assert.Equal(Result.Succeeded, Run<GenerateTrussesB>(out var message));
            Assert.Equal("1 trusses moved, 2 added, 0 deleted on grid 200.", message);
            // After the move and fill, trusses stand every 2 from 0 to 8, and each added truss has
            // a span of 24.
            Assert.Equal(new double[] { 0, 2, 4, 6, 8 }, TrussYs());
            Assert.All(doc.Added, id => Assert.Equal(24, Span(id)));
        }

        [Fact]
        public void InsertTrussWithCopy_skips_places_that_hold_a_truss()
        {
            // The picked point sets Y 3 as the start. The expected positions are 0 and 2 plus new
            // trusses at 3, 5 and 7.
            Open(new long[] { 200 }, new XYZ(3, 3, 10));
            Assert.Equal(Result.Succeeded, Run<InsertTrussWithCopy>(out var message));
            Assert.Equal(new double[] { 0, 2, 3, 5, 7 }, TrussYs());
        }

        [Fact]
        public void InsertTrussWithCopy_leaves_the_place_of_a_truss_standing_beside_it_to_that_truss()
        {
            Open("truss-grid.xml", new long[] { 200 }, new XYZ(0, 0, 10));
            Assert.Equal(Result.Succeeded, Run<InsertTrussWithCopy>(out var message));
            Assert.Equal("2 trusses inserted on grid 200.", message);
            // The truss at 2.3 keeps the place at 2 for itself, so only two trusses are inserted.
            Assert.Equal(new double[] { 0, 2.3, 4, 6, 8, 10 }, TrussYs());
        }

        [Fact]
        public void InsertTruss_cancelled_at_the_pick_changes_nothing()
        {
            Open(new long[] { 200 });
            // No pick answer is queued, so the pick is cancelled and the document stays unchanged.
            Assert.Equal(Result.Cancelled, Run<InsertTruss>(out _));
            Assert.False(doc.IsModified);
        }

        [Fact]
        public void AutoCopyOnlyTwoTruss_copies_to_the_two_nearest_free_grid_places_with_its_members()
        {
            Open(new long[] { 100 });
            Assert.Equal(Result.Succeeded, Run<AutoCopyOnlyTwoTruss>(out var message));
            Assert.Equal(new double[] { 0, 2, 4, 5, 6 }, TrussYs());
            // The 4 counts added instances nested in another instance (SuperComponentId set),
            // which are the copied members of the two copies.
            Assert.Equal(4, doc.Added.Count(id => Get(id).SuperComponentId != ElementId.InvalidElementId));
        }

        [Fact]
        public void DeleteTrussesByGrid_deletes_the_grid_trusses_with_their_members()
        {
            Open(new long[] { 200 });
            Assert.Equal(Result.Succeeded, Run<DeleteTrussesByGrid>(out var message));
            // The grid's trusses and their members are all deleted, in this id order.
            Assert.Equal(new long[] { 100, 101, 102, 110, 111 }, doc.Deleted.ToArray());
        }

        [Fact]
        public void SortTrusses_marks_alike_trusses_alike_and_SelectTrussesByTrussGroup_selects_the_group()
        {
            Open(new long[0]);
            Assert.Equal(Result.Succeeded, Run<SortTrusses>(out var message));
            Assert.Equal("3 trusses sorted into 2 groups.", message);
            // Trusses 100 and 101 count as alike and share T1, while 102 gets T2.
            Assert.Equal(new[] { "T1", "T1", "T2" }, new long[] { 100, 101, 102 }.Select(i => Get(i).get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString()));

            app.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(101) });
            Assert.Equal(Result.Succeeded, Run<SelectTrussesByTrussGroup>(out _));
            // Ids are sorted because the selection order is not fixed.
            Assert.Equal(new long[] { 100, 101 }, app.ActiveUIDocument.Selection.GetElementIds().Select(i => i.Value).OrderBy(i => i));
        }

        [Fact]
        public void CalculateTrussVolume_sums_the_members_of_each_truss()
        {
            Open(new long[0]);
            Assert.Equal(Result.Succeeded, Run<CalculateTrussVolume>(out var message));
            Assert.Equal("3 trusses, volume 0.283 m³.", message);
            // The same summary is also shown in a task dialog.
            Assert.Contains(message, TaskDialog.Shown);
        }

        [Fact]
        public void CutTrussEndsB_trims_the_far_end_or_moves_the_start_to_the_line()
        {
            // Element 401 is picked as the cut line. Two trusses are cut, after which all three
            // spans are 20.
            Open(new long[] { 100, 101, 102 }, 401L);
            Assert.Equal(Result.Succeeded, Run<CutTrussEndsB>(out var message));
            Assert.Equal("2 trusses cut.", message);
            Assert.Equal(new double[] { 20, 20, 20 }, new long[] { 100, 101, 102 }.Select(Span));

            // A new line at X 4 is added and picked. Truss 100's start moves onto it, so its span
            // drops from 20 to 16.
            var line = doc.AddElement(new Element { Location = new LocationCurve(Line.CreateBound(new XYZ(4, -5, 10), new XYZ(4, 15, 10))) });
            app.ActiveUIDocument.Selection.PickAnswers.Enqueue(line.Id);
            Assert.Equal(Result.Succeeded, Run<CutTrussEndsB>(out _));
            Assert.Equal(16, Span(100));
            Assert.True(new XYZ(4, 0, 10).IsAlmostEqualTo(((LocationPoint)Get(100).Location).Point));
        }

        [Fact]
        public void LoadTrussTypes_loads_the_library_families_once()
        {
            Open(new long[0]);
            Assert.Equal(Result.Succeeded, Run<LoadTrussTypes>(out var message));
            Assert.Equal("Loaded: TT_Truss_Howe.", message);
            Assert.Contains(doc.Elements.OfType<FamilySymbol>(), s => s.Name == "Howe 24");
            // The second run finds nothing left to load.
            Run<LoadTrussTypes>(out message);
            Assert.Equal("All truss types are loaded already.", message);
        }

        [Fact]
        public void BeamByPickLineTrigger_frames_the_second_beam_drawn_with_the_first_and_disables_itself()
        {
            Open(new long[0]);
            var addInId = new AddInId(Guid.NewGuid());
            BeamByPickLineTrigger.RegisterUpdater(addInId, app);
            var trigger = new BeamByPickLineTrigger(addInId, app);
            // The two-beam framer is static, so it is cleared to keep a beam recorded by an
            // earlier test from being paired here.
            Core.TwoBeamsFramerSingleton = null;
            // The key log is static, so only escapes pressed after this count are checked.
            int escapes = KeyboardSimulator.Pressed.Count(k => k == VirtualKeyCode.ESCAPE);

            using (var t = new Transaction(doc, "Beams"))
            {
                t.Start();
                foreach (var beam in new long[] { 301, 300 })
                {
                    // The second beam drawn comes with nothing selected: it is the one the updater reports added.
                    app.ActiveUIDocument.Selection.SetElementIds(beam == 301 ? new[] { new ElementId(beam) } : new ElementId[0]);
                    // The updater runs inside the open transaction, as it would during a change.
                    trigger.Execute(new UpdaterData(doc, new[] { new ElementId(beam) }));
                }
                t.Commit();
            }

            // Both beams are replaced by 5 framing members, 3 of them 6 long. The updater then
            // disables itself, and two escapes are pressed.
            Assert.Equal(new long[] { 300, 301 }, doc.Deleted.ToArray());
            Assert.Equal(5, doc.Added.Count);
            Assert.Equal(3, doc.Added.Count(id => Math.Abs(((LocationCurve)Get(id).Location).Curve.Length - 6) < 1e-9));
            Assert.False(UpdaterRegistry.IsUpdaterEnabled(trigger.GetUpdaterId()));
            Assert.Equal(escapes + 2, KeyboardSimulator.Pressed.Count(k => k == VirtualKeyCode.ESCAPE));
            // Unregistering lets later tests register the same updater again.
            BeamByPickLineTrigger.UnregisterUpdater(addInId);
        }

        [Fact]
        public void FrameTwoBeamsB_without_two_selected_beams_frames_the_two_beams_drawn_by_pick_line()
        {
            // Nothing is selected, so the two queued picks, 402 and 403, supply the beams.
            Open(new long[0], 402L, 403L);
            Assert.Equal(Result.Succeeded, Run<FrameTwoBeamsB>(out _));
            var members = doc.Added.Select(Get).ToList();
            Assert.Equal(5, members.Count);
            Assert.Contains(members, m => ((LocationCurve)m.Location).Curve.GetEndPoint(0).Z == 8);
            // A new trigger gives the updater id. It must be disabled, and it is unregistered for
            // later tests.
            var id = new BeamByPickLineTrigger(app.ActiveAddInId, null).GetUpdaterId();
            Assert.False(UpdaterRegistry.IsUpdaterEnabled(id));
            UpdaterRegistry.UnregisterUpdater(id);
        }

        /// <summary>Runs a command on example/RevitHost/truss-grid.xml with the given selection and checks its message.</summary>
        private Result Run<T>(string message, params long[] selection) where T : IExternalCommand
        {
            // Every test using this helper runs on truss-grid.xml, opened fresh each time.
            Open("truss-grid.xml", selection);
            var result = Run<T>(out var said);
            Assert.Equal(message, said);
            return result;
        }

        [Fact]
        public void FrameTwoBeamsB_stands_the_posts_vertical_up_to_a_sloped_top_beam()
        {
            Assert.Equal(Result.Succeeded, Run<FrameTwoBeamsB>("Beams 301 and 300 framed with 5 members.", 300, 301));
            var posts = doc.Added.Select(id => ((LocationCurve)doc.GetElement(new ElementId(id)).Location).Curve)
                .Where(c => c.GetEndPoint(0).X == c.GetEndPoint(1).X).ToList();
            Assert.Equal(new double[] { 40, 42, 44 }, posts.Select(c => c.GetEndPoint(0).X).OrderBy(x => x));
            // Post tops lie on the sloped top beam at Z = X − 38: the posts at X 40, 42 and 44
            // reach Z 2, 4 and 6.
            Assert.All(posts, c => Assert.True(c.GetEndPoint(1).IsAlmostEqualTo(new XYZ(c.GetEndPoint(0).X, 0, c.GetEndPoint(0).X - 38))));
        }

        [Fact]
        public void Modify3DGridB_keeps_trusses_on_their_places_and_deletes_the_one_beyond_the_grid_end()
        {
            Assert.Equal(Result.Succeeded, Run<Modify3DGridB>("1 trusses moved, 0 added, 1 deleted on grid 200.", 200));
            // Only truss 101 moves. Truss 103 stands beyond the grid end and is deleted.
            Assert.Equal(new long[] { 101 }, doc.Modified.ToArray());
            Assert.Equal(new long[] { 103 }, doc.Deleted.ToArray());
            Assert.Equal(new double[] { 0, 2, 8 }, TrussYs());
        }

        [Fact]
        public void AutoCopyTruss_leaves_no_copy_beside_a_truss_already_on_a_place()
        {
            Assert.Equal(Result.Succeeded, Run<AutoCopyTruss>("2 copies of truss 100 placed on grid 200.", 100));
            // No copy is placed at 2, which the truss at 2.3 keeps.
            Assert.Equal(new double[] { 0, 2.3, 4, 6, 8, 10 }, TrussYs());
        }
    }
}
