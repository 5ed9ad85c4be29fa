// Stand-in for the Revit API (Autodesk.Revit.DB.GeometryInstance).
namespace Autodesk.Revit.DB
{
    public class GeometryInstance : GeometryObject
    {
        /// <summary>
        /// Neither the geometry nor Transform is ever set here, so both stay null.
        /// </summary>
        private readonly GeometryElement symbolGeometry;
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() => symbolGeometry;
        public GeometryElement GetInstanceGeometry() => symbolGeometry.GetTransformed(Transform);
    }
}
