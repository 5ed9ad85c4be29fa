using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// The planes that bound something (the element, or its outermost dimension rows) on the
    /// left, right, top and bottom of a view; any may be null.
    /// </summary>
    public class FourBoundingPlanes
    {
        public FourBoundingPlanes(Plane left, Plane right, Plane top, Plane bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Plane Left { get; set; }
        public Plane Right { get; set; }
        public Plane Top { get; set; }
        public Plane Bottom { get; set; }
    }
}
