/*
 * Checks that GetGroupElementsVG returns, in creation order, only the family instances whose group
 * id matches the given text and whose location lies inside the given space's bounding box, and
 * returns an empty result for a null space.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using TelvaVia.Revit.Extentions.InsertElements.VirtualGrid;
using Xunit;

namespace TelvaVia.Tests
{
    public class VirtualGridTests
    {
        [Fact]
        public void GetGroupElementsVG_returns_the_space_instances_of_the_group_only()
        {
            var doc = new Document();
            // A space placed at x spans x to x+10, so the second space starts at 10.5 and the
            // radiator at 15 falls only inside it.
            Space Room(double x) => doc.AddElement(new Space { BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x, 0, 0), Max = new XYZ(x + 10, 10, 3) } });
            FamilyInstance Radiator(double x, long group) => doc.AddElement(new FamilyInstance { Location = new LocationPoint(new XYZ(x, 1, 0.5)), GroupId = new ElementId(group) });
            var space = Room(0);
            Room(10.5);
            var inGroup = new[] { Radiator(1, 77), Radiator(9, 77) };
            Radiator(5, 78);          // other group, same space
            Radiator(15, 77);         // same group, other space
            Radiator(6, -1);          // in no group

            var manager = new VirtualGridGroupingManager();

            Assert.Equal(inGroup.Select(f => f.Id), manager.GetGroupElementsVG(space, "77").Select(f => f.Id));
            Assert.Empty(manager.GetGroupElementsVG(null, "77"));
        }
    }
}
