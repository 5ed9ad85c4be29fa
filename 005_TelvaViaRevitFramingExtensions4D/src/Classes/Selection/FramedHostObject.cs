using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// A framed host and the frames stored on it, one per framed layer.
    /// </summary>
    public class FramedHostObject
    {
        public FramedHostObject(FrameHost frameHost, List<TotalFrame> frames)
        {
            FrameHost = frameHost;
            Frames = frames;
        }

        public FrameHost FrameHost { get; }
        public List<TotalFrame> Frames { get; }

        /// <summary>The host's frames, or null when the element holds no frame.</summary>
        public static FramedHostObject Read(Element host)
        {
            List<TotalFrame> frames = FrameStorage.Load(host);
            return frames.Count == 0 ? null : new FramedHostObject(new FrameHost(host), frames);
        }
    }
}
