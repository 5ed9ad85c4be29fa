using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config
{
    public static class SidesPriorityExtensions
    {
        /// <summary>
        /// The sides in the order their chains are built. Horizontal chains (vertical false) go
        /// top, bottom, then the left and right sides (one entry when side cuts are joined);
        /// vertical chains go left, right, top, bottom. Top and bottom follow their switches,
        /// left and right follow the side switch.
        /// </summary>
        public static List<SidePriority> ToSidesPriority(this ElementSidesPriorities priorities, bool joinSideCutsTogether, bool vertical)
        {
            var result = new List<SidePriority>();
            bool side = priorities.Side();
            var top = new SidePriority(PositionType.Top, priorities.Top());
            var bottom = new SidePriority(PositionType.Bottom, priorities.Bottom());
            if (vertical)
            {
                result.Add(new SidePriority(PositionType.Left, side));
                result.Add(new SidePriority(PositionType.Right, side));
                result.Add(top);
                result.Add(bottom);
            }
            else
            {
                result.Add(top);
                result.Add(bottom);
                if (joinSideCutsTogether)
                    result.Add(new SidePriority(PositionType.Left | PositionType.Right, side));
                else
                {
                    result.Add(new SidePriority(PositionType.Left, side));
                    result.Add(new SidePriority(PositionType.Right, side));
                }
            }
            return result;
        }
    }
}
