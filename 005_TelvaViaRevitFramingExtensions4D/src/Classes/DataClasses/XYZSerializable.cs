using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A point or vector kept in stored frame data; GetXYZ gives it back as a Revit XYZ.
    /// </summary>
    public class XYZSerializable
    {
        public XYZSerializable() { }

        public XYZSerializable(XYZ xyz)
        {
            X = xyz.X;
            Y = xyz.Y;
            Z = xyz.Z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public XYZ GetXYZ() => new XYZ(X, Y, Z);
    }
}
