using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitHost;
using TelvaVia.Revit.TrussRT.Commands;
using Xunit;

namespace TelvaVia.Tests
{
    /// <summary>Part 008's truss tools on the host example's grid model: trusses beside, at and beyond the grid's places, a sloped top beam.</summary>
    public class TrussToolsTests
    {
        private Document doc;

        private Result Run<T>(string message, params long[] selection) where T : IExternalCommand
        {
            doc = ModelReader.Load(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "example", "RevitHost", "truss-grid.xml"), out _);
            var uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(selection.Select(i => new ElementId(i)).ToList());
            var app = new UIApplication(new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = uiDoc };
            var result = Program.Run(typeof(T), new ExternalCommandData(app), out var said);
            Assert.Equal(message, said);
            return result;
        }

        private static string SourceFile([CallerFilePath] string path = "") => path;

        private double[] TrussYs() => doc.Elements.OfType<FamilyInstance>().Where(f => f.Symbol?.Family?.Name.StartsWith("TT_Truss") == true)
            .Select(f => ((LocationPoint)f.Location).Point.Y).OrderBy(y => y).ToArray();

        [Fact]
        public void FrameTwoBeamsB_stands_the_posts_vertical_up_to_a_sloped_top_beam()
        {
            Assert.Equal(Result.Succeeded, Run<FrameTwoBeamsB>("Beams 301 and 300 framed with 5 members.", 300, 301));
            var posts = doc.Added.Select(id => ((LocationCurve)doc.GetElement(new ElementId(id)).Location).Curve)
                .Where(c => c.GetEndPoint(0).X == c.GetEndPoint(1).X).ToList();
            Assert.Equal(new double[] { 40, 42, 44 }, posts.Select(c => c.GetEndPoint(0).X).OrderBy(x => x));
            Assert.All(posts, c => Assert.True(c.GetEndPoint(1).IsAlmostEqualTo(new XYZ(c.GetEndPoint(0).X, 0, c.GetEndPoint(0).X - 38))));
        }

        [Fact]
        public void Modify3DGridB_keeps_trusses_on_their_places_and_deletes_the_one_beyond_the_grid_end()
        {
            Assert.Equal(Result.Succeeded, Run<Modify3DGridB>("1 trusses moved, 0 added, 1 deleted on grid 200.", 200));
            Assert.Equal(new long[] { 101 }, doc.Modified.ToArray());
            Assert.Equal(new long[] { 103 }, doc.Deleted.ToArray());
            Assert.Equal(new double[] { 0, 2, 8 }, TrussYs());
        }

        [Fact]
        public void AutoCopyTruss_leaves_no_copy_beside_a_truss_already_on_a_place()
        {
            Assert.Equal(Result.Succeeded, Run<AutoCopyTruss>("2 copies of truss 100 placed on grid 200.", 100));
            Assert.Equal(new double[] { 0, 2.3, 4, 6, 8, 10 }, TrussYs());
        }
    }
}
