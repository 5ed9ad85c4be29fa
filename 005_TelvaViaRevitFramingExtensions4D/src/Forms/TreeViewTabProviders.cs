using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.WPFStyles.ObservableCollections;
using Prism.Events;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;

namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    public class DimensionPriorityTabProvider : TreeViewTabProviderBase
    {
        public DimensionPriorityTabProvider()
        {
            TAG = "DimensioningPriority";
            DisplayName = "Dimensioning Priority and Notes";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimensionPrioritySide.png";
            TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\DimensioningPriority.png";
        }
        /// <summary>
        /// Builds the side-image name from the selected priority item. With no item selected, or an
        /// Unknown item, the base DimensionPrioritySide.png is used.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreimageKey = "DimensionPrioritySide";
                try
                {
                    // Find returns the first selected item, so if several are selected only the
                    // first picks the picture.
                    PriorityItemOnOff<DimensionableItemType> selectedItem = settings.DimesnionPrioritys.Priority.Find(x => x.IsSelected == true);
                    if (selectedItem != null)
                    {
                        switch (selectedItem.Item)
                        {
                            case DimensionableItemType.Unknown:
                                break;
                            case DimensionableItemType.HostedMasses:
                                PreimageKey = PreimageKey + "WS";
                                break;
                            // HostedElements and HostedSteelElements deliberately share the "HE"
                            // picture.
                            case DimensionableItemType.HostedElements:
                                PreimageKey = PreimageKey + "HE";
                                break;
                            case DimensionableItemType.HostedSteelElements:
                                PreimageKey = PreimageKey + "HE";
                                break;
                            case DimensionableItemType.Openings:
                                PreimageKey = PreimageKey + "OO";
                                break;
                            case DimensionableItemType.CutHole:
                                PreimageKey = PreimageKey + "PC";
                                break;
                            case DimensionableItemType.ClosedLoopHoles:
                                PreimageKey = PreimageKey + "HH";
                                break;
                            case DimensionableItemType.TotalDimenison:
                                PreimageKey = PreimageKey + "TD";
                                break;
                            case DimensionableItemType.CutOpeningByDepth:
                                PreimageKey = PreimageKey + "SC";
                                break;
                            case DimensionableItemType.CutOpeningNonStandart:
                                PreimageKey = PreimageKey + "NC";
                                break;
                            case DimensionableItemType.Rebar:
                                PreimageKey = PreimageKey + "RB";
                                break;

                        }
                    }
                }
                catch
                {

                }
                // Assigned even when the lookup above throws, so the tab falls back to the base
                // image instead of keeping its old one.
                this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\" + PreimageKey + ".png";
            }
            catch
            {

            }
        }
    }
    public class NotePositioningTabProvider : TreeViewTabProviderBase
    {
        public NotePositioningTabProvider()
        {
            TAG = "NotesPositioning";
            DisplayName = "Note Positioning";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\NotePositioningSide.png";
        }
        /// <summary>
        /// Suffix order is fixed, T then B then L then R then C. For example, top and left
        /// underlines with joined corners give NotePositioningTLC.png, so an image file must exist
        /// for every combination in that order.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "NotePositioning";

                // Side flags are ignored while underlines are off, but C can still be added.
                if(settings.DimesnionPrioritys.NotePositioningSettings.PutNoteUnderlines)
                {
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineTop)
                    {
                        PreImage += "T";
                    }
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineBottom)
                    {
                        PreImage += "B";
                    }
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineLeft)
                    {
                        PreImage += "L";
                    }
                    if (settings.DimesnionPrioritys.NotePositioningSettings.NoteUnderlineRight)
                    {
                        PreImage += "R";
                    }
                }

                if (settings.DimesnionPrioritys.NotePositioningSettings.JoinDimensionCorners)
                    PreImage += "C";

                PreImage += ".png";

                // Unlike the outer images, inner images use a relative path, resolved against the
                // location of whatever consumes it.
                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\"+PreImage;

            }
            catch
            {

            }
        }
    }
    /// <summary>
    /// Holds only two private defaults and has no members that use them.
    /// </summary>
    public class OpeningsSettings
    {
        private string CurrentNode = "Main";
        private string CurrentTab = "InView";


        public OpeningsSettings()
        {
            
        }
    }


    #region Main Nemebt Tabs
    public class CommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public CommonDimensioningInViewTabProvider()
        {
            TAG = "CommonDimensioningInView";
            DisplayName = "Common Dimensioning in View";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\CommonDimensioningSide.png";        }
        /// <summary>
        /// Appends F, S and B in that order. Front and back without side gives
        /// CommonDimensioningFB.png. With none set, the name is just CommonDimensioning.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "CommonDimensioning";

                if (settings.MainElementPriorities.Front())
                    PreImage += "F";

                if (settings.MainElementPriorities.Side())
                    PreImage += "S";

                if (settings.MainElementPriorities.Back())
                    PreImage += "B";

                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\"+PreImage;

            }
            catch
            {

            }
        }

    }

    public class DimensioningRulesTabProvider : TreeViewTabProviderBase
    {

        public DimensioningRulesTabProvider()
        {
            TAG = "DimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimensioningRulesSide.png";
        }
        /// <summary>
        /// Only two rules add a suffix. Any other rule maps to the plain DimensioningRules.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "DimensioningRules";

                if (settings.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "TL";

                if (settings.PositioningRule == DimensionPositioningRules.NoRule)
                    PreImage += "NS";

                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
    public class NonStandartCutsTabProvider : TreeViewTabProviderBase
    {

        public NonStandartCutsTabProvider()
        {
            TAG = "NonStandartCuts";
            DisplayName = "NonStandardCuts";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\NonStandartCutsSide.png";

        }
        /// <summary>
        /// The rule suffix comes before J. ToLesserDomen with joined cuts gives
        /// NonStandartCutsTLJ.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "NonStandartCuts";

                if (settings.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "TL";

                else if (settings.PositioningRule == DimensionPositioningRules.NoRule)
                    PreImage += "NS";

                if (settings.JoinNonStandartCuts)
                    PreImage += "J";

                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }
    }

#if false // built from StartTapPlates.cs
    public class MeSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {

        public MeSlitOnEqualityTabProvider()
        {
            TAG = "SplitOnEquality";
            DisplayName = "Split On Equality";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\SplitOnEqualitySide.png";
        }
        /// <summary>
        /// E comes before OO. Both flags give SplitOnEqualityEOO.png, and OO alone gives
        /// SplitOnEqualityOO.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "SplitOnEquality";

                if (settings.MainElementSplitOnEquality.SplitOnEquality)
                    PreImage = PreImage+ "E";

                if (settings.MainElementSplitOnEquality.SplitEqAllObjects)
                    PreImage += "OO";

                PreImage = PreImage + ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
#endif
    #endregion
#if false // built from StartTapPlates.cs
    #region Steel Hosted Tabs
    public class HdCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HdCommonDimensioningInViewTabProvider()
        {
            TAG = "HdCommonDimensioningInView";
            DisplayName = "Common Dimensioning in View";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HdCommonDimensioningSide.png";
        }
        /// <summary>
        /// Front comes from FrontElements and T, S, B from HostedElements, in that order, then MED
        /// and NED. For example, front, side and main-object flags give
        /// HdCommonDimensioningFSMED.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "HdCommonDimensioning";

                if (settings.VisibilitySteelDetails.FrontElements.Front())
                    PreImage += "F";

                if (settings.VisibilitySteelDetails.HostedElements.Top())
                    PreImage += "T";

                if (settings.VisibilitySteelDetails.HostedElements.Side())
                    PreImage += "S";

                if (settings.VisibilitySteelDetails.HostedElements.Bottom())
                    PreImage += "B";

                if (settings.VisibilitySteelDetails.VisibilityMainObjectD)
                    PreImage += "MED";

                if (settings.VisibilitySteelDetails.VisibilityNestedObjectD)
                    PreImage += "NED";
                
                PreImage += ".png";


                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\"+PreImage;

            }
            catch
            {

            }
        }
    }
    public class HdDimensioningRulesTabProvider : TreeViewTabProviderBase
    {

        public HdDimensioningRulesTabProvider()
        {
            TAG = "HdDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HdDimensioningRulesSide.png";
        }
        /// <summary>
        /// Reads the steel-details rule, not the main-element rule, so the two rule tabs can
        /// differ.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "HdDimensioningRules";

                if (settings.VisibilitySteelDetails.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "TL";

                if (settings.VisibilitySteelDetails.PositioningRule == DimensionPositioningRules.NoRule)
                    PreImage += "NS";

                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
    public class HdSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {

        public HdSlitOnEqualityTabProvider()
        {
            TAG = "HdSplitOnEquality";
            DisplayName = "Split On Equality";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HdSplitOnEqualitySide.png";
        }
        /// <summary>
        /// Same naming scheme as the main split tab, driven by HostedSteelSplitOnEquality.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "HdSplitOnEquality";

                if (settings.HostedSteelSplitOnEquality.SplitOnEquality)
                    PreImage = PreImage + "E";

                if (settings.HostedSteelSplitOnEquality.SplitEqAllObjects)
                    PreImage += "OO";

                PreImage = PreImage + ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
    #endregion
    #region Concrete Hosted Tabs
    public class HmCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HmCommonDimensioningInViewTabProvider()
        {
            TAG = "HmCommonDimensioningInView";
            DisplayName = "Common Dimensioning in View";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HmCommonDimensioningSide.png";
        }
        /// <summary>
        /// Same suffix scheme as the steel tab, driven by the concrete-details settings.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "HmCommonDimensioning";

                if (settings.VisibilityConcreteDetails.FrontElements.Front())
                    PreImage += "F";

                if (settings.VisibilityConcreteDetails.HostedElements.Top())
                    PreImage += "T";

                if (settings.VisibilityConcreteDetails.HostedElements.Side())
                    PreImage += "S";

                if (settings.VisibilityConcreteDetails.HostedElements.Bottom())
                    PreImage += "B";

                if (settings.VisibilityConcreteDetails.VisibilityMainObjectD)
                    PreImage += "MED";

                if (settings.VisibilityConcreteDetails.VisibilityNestedObjectD)
                    PreImage += "NED";

                PreImage += ".png";


                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }
    }
    public class HmDimensioningRulesTabProvider : TreeViewTabProviderBase
    {

        public HmDimensioningRulesTabProvider()
        {
            TAG = "HmDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HmDimensioningRulesSide.png";
        }
        /// <summary>
        /// Reads the concrete-details rule. Other rules fall back to the plain image.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "HmDimensioningRules";

                if (settings.VisibilityConcreteDetails.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "TL";

                if (settings.VisibilityConcreteDetails.PositioningRule == DimensionPositioningRules.NoRule)
                    PreImage += "NS";

                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
    public class HmSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {

        public HmSlitOnEqualityTabProvider()
        {
            TAG = "HmSplitOnEquality";
            DisplayName = "Split On Equality";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\HmSplitOnEqualitySide.png";
        }
        /// <summary>
        /// Same naming scheme as the main split tab, driven by HostedConcreteSplitOnEquality.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "HmSplitOnEquality";

                if (settings.HostedConcreteSplitOnEquality.SplitOnEquality)
                    PreImage = PreImage + "E";

                if (settings.HostedConcreteSplitOnEquality.SplitEqAllObjects)
                    PreImage += "OO";

                PreImage = PreImage + ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
    #endregion
#endif
}
