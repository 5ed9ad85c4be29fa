using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>Whether a tag gets a leader, and how the leader's end is held.</summary>
    public class TagLeaderConfig
    {
        public bool TagWithLeader { get; set; }
        public LeaderEndCondition LeaderEndCondition { get; set; } = LeaderEndCondition.Attached;
    }
}
