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

    public class CommonWallFrameInfo
    {
        public XYZSerializable StartToEndDirection { get; set; } = new XYZSerializable();
        public ToolsSettings ToolsSettings { get; set; } = new ToolsSettings();
    }

    /// <summary>Options of the framing tool the frame was built with.</summary>
    public class ToolsSettings
    {
        /// <summary>Sizes of wood members may be given as formulas.</summary>
        public bool EnableFormulasForWoodElements { get; set; }
    }

    public class FrameLayerInfo
    {
        /// <summary>Index of the host layer the frame is built in.</summary>
        public int MainLayer { get; set; }

        /// <summary>What the layer's configuration builds (studs, logs, siding, battens).</summary>
        public ConfigurationType ConfigurationType { get; set; }
    }

    /// <summary>Framing members braced together, by their UniqueIds.</summary>
    public class BracingGroup
    {
        public List<string> MemberUniqueIds { get; set; } = new List<string>();
    }
}
