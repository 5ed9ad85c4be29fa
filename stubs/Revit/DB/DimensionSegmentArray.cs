// Stand-in for the Revit API (Autodesk.Revit.DB.DimensionSegmentArray).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DimensionSegmentArray : List<DimensionSegment>
    {
        public int Size => Count;
        public bool IsEmpty => Count == 0;
        public DimensionSegment get_Item(int index) => this[index];
    }
}
