using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>The host's start-to-end direction and its face normal.</summary>
    public class FrameHostVectors
    {
        public FrameHostVectors(XYZ direction, XYZ normal)
        {
            Direction = direction;
            Normal = normal;
        }

        public XYZ Direction { get; }
        public XYZ Normal { get; }
    }
}
