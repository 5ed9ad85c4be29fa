/*
 * Has the part configuration's layout, mark, opening offset and dimension groups, but no split
 * group, and sheathing-specific connection sets that split each connection into inner and outer
 * sheathing, each with a first and a second layer.
 */
using TelvaVia.Repository.Configuration;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// A sheathing configuration as its tree window edits it; the sheathing tabs refresh their
    /// pictures from it.
    /// </summary>
    public class SheathingConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<SheathingConfigurationVM>
    {
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();
        public SheathingSidesSettings SheatingLayoutSettings { get; set; } = new SheathingSidesSettings();
        public SheathingSidesSettings SheatingMarkSettings { get; set; } = new SheathingSidesSettings();
        public SheathingSidesSettings AdditionalOpeningOffsets { get; set; } = new SheathingSidesSettings();
        /// <summary>
        /// Four CornerConnectionSettings each: outer or inner corner, with inner or outer
        /// sheathing; each holds a first and a second layer.
        /// </summary>
        public SheathingCornerConnectionSet LConnectionSettings { get; set; } = new SheathingCornerConnectionSet();
        public SheathingCornerConnectionSet VConnectionSettings { get; set; } = new SheathingCornerConnectionSet();
        /// <summary>
        /// T connections use their own set type rather than a single settings object.
        /// </summary>
        public TConnectionSet TConnectionSettings { get; set; } = new TConnectionSet();
        public SheathingFreeEndConnectionSet FreeEndConnectionSettings { get; set; } = new SheathingFreeEndConnectionSet();
        public UiGroupCaption CncNailingSettings { get; set; } = new UiGroupCaption();
    }
}
