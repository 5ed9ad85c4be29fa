// Stand-in for the Revit API (Autodesk.Revit.DB.FamilyInstance.Space): the space an instance stands in.
using System.Linq;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        /// <summary>The space that holds the instance's location point (a curve's middle), or null.</summary>
        public Space Space
        {
            get
            {
                var point = Location is LocationPoint lp ? lp.Point : (Location as LocationCurve)?.Curve.Evaluate(0.5, true);
                return point == null || Document == null ? null : Document.Elements.OfType<Space>().FirstOrDefault(s => s.IsPointInSpace(point));
            }
        }
    }
}
