/*
 * Checks LineComparer on bound lines. Two separately built lines from (0,0,0) to (10,0,0) compare
 * equal and have equal hash codes, while moving the far end to (10,1,0) makes both the equality
 * and the hash differ.
 */
using Autodesk.Revit.DB;
using TelvaVia.Geometry;
using Xunit;

namespace TelvaVia.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void LineComparer_same_end_points_equal_with_equal_hashes_other_end_point_differs()
        {
            var comparer = new LineComparer();
            var a = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            var b = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            var c = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 1, 0));

            Assert.True(comparer.Equals(a, b));
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(b));
            Assert.False(comparer.Equals(a, c));
            Assert.NotEqual(comparer.GetHashCode(a), comparer.GetHashCode(c));
        }
    }
}
