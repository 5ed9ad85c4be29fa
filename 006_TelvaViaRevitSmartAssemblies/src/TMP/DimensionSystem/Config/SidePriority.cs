using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config
{
    /// <summary>
    /// A side of the main element whose cuts get chains, switched on or off.
    /// </summary>
    public class SidePriority
    {
        public SidePriority(PositionType item, bool onOff)
        {
            Item = item;
            OnOff = onOff;
        }

        public PositionType Item { get; }
        public bool OnOff { get; }
    }
}
