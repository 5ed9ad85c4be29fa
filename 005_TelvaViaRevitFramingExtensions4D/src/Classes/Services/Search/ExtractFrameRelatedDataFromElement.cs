using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Services.Search
{
    public static class ExtractFrameRelatedDataFromElement
    {
        /// <summary>
        /// The frame a framing member belongs to: the host named in the member's
        /// FrameStorage.HostParameter, and its frame of the given layer (its first frame when
        /// layer is null). Null when the member names no host or the host holds no such frame.
        /// </summary>
        public static TotalFrame GetFrameFromStud(Element stud, int? layer)
        {
            string hostUid = stud.LookupParameter(FrameStorage.HostParameter)?.AsString();
            Element host = string.IsNullOrEmpty(hostUid) ? null : stud.Document.GetElement(hostUid);
            if (host == null)
                return null;
            List<TotalFrame> frames = FrameStorage.Load(host);
            return layer == null ? frames.Find(f => true) : frames.Find(f => f.LayerInfo.MainLayer == layer.Value);
        }
    }
}
