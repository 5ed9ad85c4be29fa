using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.Geometry;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
    /// <summary>Orders bar sets by how far along a direction the middle of the line standing for each lies.</summary>
    public class RebarPredimensionInfoByRepresentingLineDirectionComparer : IComparer<RebarPredimensionInfo>
    {
        private readonly XYZ_ByDirectionComparer _byDirection;

        public RebarPredimensionInfoByRepresentingLineDirectionComparer(XYZ direction, Document doc)
        {
            _byDirection = new XYZ_ByDirectionComparer(direction);
        }

        public int Compare(RebarPredimensionInfo a, RebarPredimensionInfo b)
        {
            return _byDirection.Compare(a.OverlapInfo.LineRepresentingForPriority.GetMiddlePointOfCurve(),
                b.OverlapInfo.LineRepresentingForPriority.GetMiddlePointOfCurve());
        }
    }
}
