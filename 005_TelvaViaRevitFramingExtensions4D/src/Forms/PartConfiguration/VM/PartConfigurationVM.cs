/*
 * Holds the settings groups of a part configuration as editable objects, each created with the
 * instance so none starts out null. InitDisplayAttributes writes localised captions into the
 * groups present when it runs, so it belongs after the groups are filled or replaced, as after a
 * read; a group assigned later comes without captions.
 */
using Tallenex.Mui;
using TelvaVia.Repository.Configuration;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SheetingDimensions;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// A configuration of single-layer parts (not sheathing) as its tree window edits it.
    /// </summary>
    public class PartConfigurationVM : IXmlConfiguration, IXmlConfigurationWithPersistance<PartConfigurationVM>
    {
        public SheatingDimensions SheatingDimensionSettings { get; set; } = new SheatingDimensions();
        public SheathingSidesSettings SheatingLayoutSettings { get; set; } = new SheathingSidesSettings();
        public PartSplitSettings SplitSettings { get; set; } = new PartSplitSettings();
        public SheathingSidesSettings SheatingMarkSettings { get; set; } = new SheathingSidesSettings();
        public SheathingSidesSettings AdditionalOpeningOffsets { get; set; } = new SheathingSidesSettings();
        /// <summary>
        /// L and V connections share one type, an outer and an inner corner each, and below they
        /// get the same caption keys.
        /// </summary>
        public PartCornerConnectionSet LConnectionSettings { get; set; } = new PartCornerConnectionSet();
        public PartCornerConnectionSet VConnectionSettings { get; set; } = new PartCornerConnectionSet();
        /// <summary>
        /// A T connection has a single settings object, not a corner pair.
        /// </summary>
        public PartConnectionSettings TConnectionSettings { get; set; } = new PartConnectionSettings();
        public PartFreeEndConnectionSet FreeEndConnectionSettings { get; set; } = new PartFreeEndConnectionSet();
        public UiGroupCaption CncNailingSettings { get; set; } = new UiGroupCaption();

        /// <summary>
        /// Captions and picture keys are not saved with the configuration, so they are set again
        /// after it is read.
        /// </summary>
        public void InitDisplayAttributes()
        {
            // The dimension settings set their own display attributes; every connection caption is
            // written one by one below, and the layout, split, mark, opening offset and CNC
            // nailing groups are not touched here.
            SheatingDimensionSettings.InitDisplayAttributes(true);
            LConnectionSettings.OuterCorner.DisplayName = Localization.GetString("globalCaptionOuterCorner");
            LConnectionSettings.InnerCorner.DisplayName = Localization.GetString("globalCaptionInnerInnerCorner");
            VConnectionSettings.OuterCorner.DisplayName = Localization.GetString("globalCaptionOuterCorner");
            VConnectionSettings.InnerCorner.DisplayName = Localization.GetString("globalCaptionInnerInnerCorner");
            TConnectionSettings.DisplayName = Localization.GetString("globalCaptionTConnection");
            // The free-end set has three parts: against another wall, free start and free end.
            FreeEndConnectionSettings.StartEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionStartEndConnection");
            FreeEndConnectionSettings.FreeEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionFreeEndStart");
            FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings.DisplayName = Localization.GetString("globalCaptionFreeEndEnd");
        }
    }
}
