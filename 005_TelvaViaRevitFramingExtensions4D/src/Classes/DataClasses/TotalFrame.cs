using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// All framing data of one layer of a host: its openings, profile and brace groups. It is
    /// stored on the host (see FrameStorage) and read back from it.
    /// </summary>
    public class TotalFrame
    {
        public CommonWallFrameInfo CommonWallFrameInfo { get; set; } = new CommonWallFrameInfo();
        public FrameLayerInfo LayerInfo { get; set; } = new FrameLayerInfo();
        public List<FrameOpening> Openings { get; set; } = new List<FrameOpening>();
        public List<ProfileNode> TopProfileNodes { get; set; } = new List<ProfileNode>();
        public List<BracingGroup> BracingGroups { get; set; } = new List<BracingGroup>();

        /// <summary>The brace group that holds the member with this UniqueId, or null.</summary>
        public BracingGroup SearchBracingGroupBeams(string uniqueId)
        {
            return BracingGroups.Find(g => g.MemberUniqueIds.Contains(uniqueId));
        }

        /// <summary>Stores this frame on the host as the data of the given layer.</summary>
        public void PersistOn(FrameHost host, int layer)
        {
            FrameStorage.Save(host.Element, layer, this);
        }
    }
}
