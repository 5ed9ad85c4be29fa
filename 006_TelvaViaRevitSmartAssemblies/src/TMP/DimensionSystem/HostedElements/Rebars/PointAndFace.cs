using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars
{
    /// <summary>A point where a curve meets a face, with that face.</summary>
    public class PointAndFace
    {
        public PointAndFace(XYZ point, Face face)
        {
            Point = point;
            Face = face;
        }

        public XYZ Point { get; set; }
        public Face Face { get; set; }
    }
}
