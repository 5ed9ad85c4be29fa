using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing
{
    /// <summary>
    /// Frames one layer of a wall: the host and the frame the updaters work on.
    /// </summary>
    public class WallFramingManager
    {
        public WallFramingManager(FrameHost frameHost, TotalFrame frame)
        {
            FrameHost = frameHost;
            Frame = frame;
        }

        public FrameHost FrameHost { get; }
        public TotalFrame Frame { get; }
    }
}
