using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.CustomJoins.Migrate.FrameJoins
{
    /// <summary>
    /// Builds the custom-connection members that older T-join settings turn into.
    /// </summary>
    public static class MigrateTJoinsToCustom
    {
        /// <summary>One member of the frame's standard type, at the start of the join.</summary>
        public static CustomJoinItemWithType CreateStandard()
        {
            return new CustomJoinItemWithType
            {
                JoinItemDefinition = new CustomJoinItemDefinition { Position = JoinItemPossition.Start, Count = 1 }
            };
        }
    }
}
