// Stand-in for the Revit API (Autodesk.Revit.DB.DimensionSegmentArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DimensionSegmentArray : List<DimensionSegment>
    {
        public int Size => Count;
    }
}
