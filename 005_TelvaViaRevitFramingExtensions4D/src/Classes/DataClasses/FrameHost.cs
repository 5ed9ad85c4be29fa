using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// The element a frame is built in (a wall), with its directions and thickness.
    /// </summary>
    public class FrameHost
    {
        public FrameHost(Element element)
        {
            Element = element;
            XYZ direction = LocationUtils.GetVectorOfElementLocationLine(element);
            Fv = new FrameHostVectors(direction, direction.CrossProduct(XYZ.BasisZ).Normalize());
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            Width = box == null ? 0 : System.Math.Abs((box.Max - box.Min).DotProduct(Fv.Normal));
        }

        public Element Element { get; }
        public Document Document => Element.Document;
        public FrameHostVectors Fv { get; }

        /// <summary>The host's thickness, measured along its normal.</summary>
        public double Width { get; }
    }
}
