using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// A bounding plane of one side of an element; IsVirtual when it goes through an extreme point
    /// of the geometry rather than a face.
    /// </summary>
    public class ElementSidePlane
    {
        public ElementSidePlane(Plane plane, bool isVirtual)
        {
            Plane = plane;
            IsVirtual = isVirtual;
        }

        public Plane Plane { get; set; }
        public bool IsVirtual { get; set; }
    }
}
