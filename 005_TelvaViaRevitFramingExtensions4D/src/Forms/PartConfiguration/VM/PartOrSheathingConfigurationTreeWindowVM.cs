/*
 * Builds the settings tree for a part or sheathing configuration window and keeps the preview
 * images on its tabs in step with the settings. The constructor stores the settings object. If
 * that object raises PropertyChanged, the constructor subscribes SettingsChangeed to it, then
 * calls InitTabs. InitTabs decides whether the connection nodes are visible, picks a builder by
 * the runtime type of the settings, and fills the inherited TreeNodes; each node holds tabs bound
 * to one piece of those settings. SettingsChangeed walks every node and tab and calls a
 * RefreshTabImages method through reflection, once right after building and again on every
 * property change. The icons on the tree nodes come from folders chosen by host frame type and by
 * whether the steel tool is active.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using TelvaVia.Repository.Configuration;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared;
using TelvaVia.Revit.WPFStyles.ObservableCollections;
using TelvaVia.SplitExtentions;
using Tallenex.Mui;
using TelvaVia.Utilities.ErrorLogUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// T must be a class with a parameterless constructor that supports XML configuration, but only
    /// PartConfigurationVM and SheathingConfigurationVM instances get tree nodes and image
    /// refreshes here.
    /// </summary>
    public class PartOrSheathingConfigurationTreeWindowVM<T> : TreeWindowVM where T : class, IXmlConfiguration, IXmlConfigurationWithPersistance<T>, new()
    {
        private WPF_DOC_HACk _RDOC;

        /// <summary>
        /// Plain get/set over _RDOC with no other logic.
        /// </summary>
        public WPF_DOC_HACk RDOC
        {
            get { return _RDOC; }
            set { _RDOC = value; }
        }

        /// <summary>
        /// The settings object that every tab's Data points into, and the argument handed to each
        /// tab's RefreshTabImages.
        /// </summary>
        public T SAS
        {
            get { return _sas; }
            set { _sas = value; }
        }
        /// <summary>
        /// The only constructor overwrites this field with its argument, so this default instance
        /// is replaced; calling the constructor with no argument leaves SAS null.
        /// </summary>
        private T _sas = new T();

        /// <summary>
        /// With a null argument there is no subscription and neither builder runs, so no nodes are
        /// added.
        /// </summary>
        public PartOrSheathingConfigurationTreeWindowVM(T sas = null)
        {
            _sas = sas;
            // The subscription is what makes every property change on the settings re-run the
            // image refresh across all tabs; settings types that do not implement
            // INotifyPropertyChanged only get the single refresh at the end of InitTabs.
            if (_sas is INotifyPropertyChanged asWpfNotify)
            {
                asWpfNotify.PropertyChanged += SettingsChangeed;
            }
            // Runs after _sas and the event hookup are in place, because both builders and the
            // initial refresh read _sas and SAS.
            InitTabs();
        }

        /// <summary>
        /// Folder for part-configuration node icons, chosen from two flags: a non-wall host with
        /// the steel tool gives ImagesFloorMetal, a non-wall host without it gives ImagesFloorWood,
        /// a wall host with the steel tool gives ImagesM, and a wall host without it gives Images.
        /// Callers append a file name such as SheathingDimensionsTree.png to the result.
        /// </summary>
        private string TreeImagesBasePathPartConf
        {
            get
            {
                // Every host type other than WallFrame takes the floor branch.
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.WallFrame)
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorMetal\\Tree\\";
                    }
                    return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesFloorWood\\Tree\\";
                }
                if (GLOBAL_STATE.IsSteelTool())
                {
                    return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\ImagesM\\Tree\\";
                }
                return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tree\\";
            }
        }

        /// <summary>
        /// Same four-way choice as TreeImagesBasePathPartConf, but rooted at Resources rather than
        /// Resources\NonSheathingParts; the sheathing builder uses it for its node icons.
        /// </summary>
        private string TreeImagesBasePathSheathingConf
        {
            get
            {
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.WallFrame)
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorMetal\\Tree\\";
                    }
                    return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesFloorWood\\Tree\\";
                }
                if (GLOBAL_STATE.IsSteelTool())
                {
                    return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\ImagesM\\Tree\\";
                }
                return "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tree\\";
            }
        }

        /// <summary>
        /// Visibility is decided once here and passed down, so changing GLOBAL_STATE or
        /// GLOBAL_SETTINGS later does not alter nodes that were already built.
        /// </summary>
        private void InitTabs()
        {
            // Starts visible and is cleared only in the one case tested below.
            bool isVisibleTreeOrTab = true;
            try
            {
                // Example: a non-wall host with OPEN_ALL_TREE false gives false, which hides the
                // L, V and T connection nodes and the start/end connection tabs; a wall host, or
                // OPEN_ALL_TREE set to true, keeps them visible.
                if (GLOBAL_STATE.FRAME_HOST_TYPE != FrameHostType.WallFrame && !GLOBAL_SETTINGS.OPEN_ALL_TREE)
                {
                    isVisibleTreeOrTab = false;
                }
                // The runtime type of the settings selects the builder; a settings object of any
                // other type gets no nodes.
                if (_sas is PartConfigurationVM conf)
                {
                    InitTabsPartConfiguration(conf, isVisibleTreeOrTab);
                }
                if (_sas is SheathingConfigurationVM conf1)
                {
                    InitTabsSheathingConfiguration(conf1, isVisibleTreeOrTab);
                }
                // One refresh right after building, so tab images match the loaded values before
                // the user changes anything; the handler never reads the null sender or the null
                // event args.
                SettingsChangeed(null, null);

            }
            catch (Exception e)
            {

                // Any exception while building is logged and swallowed. Nodes added before the
                // failure stay in TreeNodes, so the window can open with a partial tree.
                ErrorLogger.LogError(e);
            }
        }

        /// <summary>
        /// Adds ten nodes in this order: dimensions, layout, division profile, mark, opening, L
        /// connection, V connection, free end, T connection and CNC nailing; the order of the Add
        /// calls is the order in TreeNodes. Each tab here binds one settings object with no
        /// inner/outer split, and the tab image folders are fixed paths under
        /// NonSheathingParts\Images, whatever the host or tool.
        /// </summary>
        private void InitTabsPartConfiguration(PartConfigurationVM sas, bool isVisibleTreeOrTab)
        {
            // Prepares the display attributes on the settings before any tab is bound to them.
            sas.InitDisplayAttributes();// jer nisu dobro parsane
            var tabSheatingDimensions = new GenericMouseMoveChangeImageTabProviderBase("SheathingDimensionsTree_Tab1", Localization.GetString("globalCaptionPartDimensions"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\SheatingDimensions\\", "SheathingDimensionsTree_Tab1") { Data = sas.SheatingDimensionSettings };
            ObservableCollectionEx<ITreeViewTabProvider> tabsSheatingDimensions = new ObservableCollectionEx<ITreeViewTabProvider> { tabSheatingDimensions };
            // The node and its one tab both take the same settings object as Data; only the node's
            // icon follows TreeImagesBasePathPartConf.
            var tSheatingDimensions = new TreeViewNodeProvider(Localization.GetString("globalCaptionPartDimensions"), tabsSheatingDimensions, "SheatingDimensions") { ImageResourceName = TreeImagesBasePathPartConf + "SheathingDimensionsTree.png", Data = sas.SheatingDimensionSettings };
            TreeNodes.Add(tSheatingDimensions);
            //Sheating layout
            var tabSheatingLayout = new GenericMouseMoveChangeImageTabProviderBase("SheathingLayoutTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionPartLayout"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\SheathingLayout\\", "Sheathing_LayoutTree_Tab1") { Data = sas.SheatingLayoutSettings };
            // The split tab receives sas.SplitSettings before the null check below. The check then
            // fills in SplitS on that same settings object, so the tab never works with a missing
            // SplitS.
            var tabSplit = new SplitSettingsTabProvider { Data = sas.SplitSettings };
            if (sas.SplitSettings.SplitS == null) {
                sas.SplitSettings.SplitS = new SplitSettings();
            }
            string caption = Localization.GetString("globalCaptionPartLayout");
            // The layout node carries two tabs, layout first and split second.
            ObservableCollectionEx<ITreeViewTabProvider> tabsSheatingLayout = new ObservableCollectionEx<ITreeViewTabProvider> { tabSheatingLayout, tabSplit };
            var tSheatingLayout = new TreeViewNodeProvider(caption, tabsSheatingLayout, "SheathingLayout") { ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png", Data = sas.SheatingLayoutSettings };
            TreeNodes.Add(tSheatingLayout);
            //DivisionProfileSetting
            var tabSheatingLayoutDivisionProfileSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("DivisionProfileSingleLayerTab", FramingLocalizationUtils.GetString("globalCaptionPartLayout"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\SheathingLayout\\", "Sheathing_LayoutTree_Tab1") { Data = sas.SheatingLayoutSettings };
            string captionDivisionProfileSettings = Localization.GetString("globalCaptionDivisionProfile");
            ObservableCollectionEx<ITreeViewTabProvider> tabsDivisionProfileSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabSheatingLayoutDivisionProfileSingleLayer };
            // This node also points at SheatingLayoutSettings and uses the layout icon, so it
            // edits the same data as the layout node.
            var tDivisionProfileSettings = new TreeViewNodeProvider(captionDivisionProfileSettings, tabsDivisionProfileSettings, "DivisionProfile") { ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png", Data = sas.SheatingLayoutSettings };
            TreeNodes.Add(tDivisionProfileSettings);
            //Sheating mark
            var tabSheatingMarkSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("SheatingMarkTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionSheathingMark"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\Mark\\", "Sheathing_MarkTree_Tab1") { Data = sas.SheatingMarkSettings };
            string captionSheathingMarkSettings = Localization.GetString("globalCaptionSheathingMark");
            ObservableCollectionEx<ITreeViewTabProvider> tabsSheathingMarkSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabSheatingMarkSingleLayer };
            // The mark node shows the layout icon, not an icon of its own.
            var tSheathingMarkSettings = new TreeViewNodeProvider(captionSheathingMarkSettings, tabsSheathingMarkSettings, "SheathingMark") { ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png", Data = sas.SheatingMarkSettings };
            TreeNodes.Add(tSheathingMarkSettings);


            //Positioning
            var tabAdditionalOpeningOffsetTabTabSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("AdditionalOpeningOffsetTabTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionOpening"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\Opening\\", "Sheathing_OpeningTree_Tab1") { Data = sas.AdditionalOpeningOffsets };
            string captionAdditionalOpeningOffsetSettings = Localization.GetString("globalCaptionOpening");
            ObservableCollectionEx<ITreeViewTabProvider> tabsAdditionalOpeningOffsetSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabAdditionalOpeningOffsetTabTabSingleLayer };
            var tAdditionalOpeningOffsetSettings = new TreeViewNodeProvider(captionAdditionalOpeningOffsetSettings, tabsAdditionalOpeningOffsetSettings, "Opening") { ImageResourceName = TreeImagesBasePathPartConf + "OpeningTree.png", Data = sas.AdditionalOpeningOffsets };
            TreeNodes.Add(tAdditionalOpeningOffsetSettings);


            //LConnectionSettings
            var tabPartConnectionSettingsTabOuterCornerSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionOuterCorner"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\L\\Outer-Corner-Inner-Sheating\\", "LConnectionTree_Tab1") { Data = sas.LConnectionSettings.OuterCorner };
            var tabPartConnectionSettingsTabInnerCornerSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionInnerInnerCorner"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\L\\Inner-Corner-Inner-Sheating\\", "LConnectionTree_Tab2") { Data = sas.LConnectionSettings.InnerCorner };
            string captionLConnection = Localization.GetString("globalCaptionLConnection");
            // The collection holds the inner-corner tab before the outer-corner tab, the reverse
            // of the order in which they were created.
            ObservableCollectionEx<ITreeViewTabProvider> tabsLConnection = new ObservableCollectionEx<ITreeViewTabProvider> { tabPartConnectionSettingsTabInnerCornerSingleLayer, tabPartConnectionSettingsTabOuterCornerSingleLayer };
            // Hidden when isVisibleTreeOrTab is false; the V and T nodes below follow the same
            // rule.
            var tLConnection = new TreeViewNodeProvider(captionLConnection, tabsLConnection, "LOutterCornerInner") { ImageResourceName = TreeImagesBasePathPartConf + "LConnectionTree.png", Data = sas.LConnectionSettings, IsVisible = isVisibleTreeOrTab };
            TreeNodes.Add(tLConnection);
            //VConnectionSettingsleSingleLayer
            var tabVPartConnectionSettingsTabOuterCornerSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionOuterCorner"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\V\\Outer-Corner-Inner-Sheating\\", "LConnectionTree_Tab1") { Data = sas.VConnectionSettings.OuterCorner };
            var tabVPartConnectionSettingsTabInnerCornerSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionInnerInnerCorner"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\V\\Inner-Corner-Inner-Sheating\\", "LConnectionTree_Tab2") { Data = sas.VConnectionSettings.InnerCorner };
            string captionVPConnectionSettings = Localization.GetString("globalCaptionVConnectionTree");
            ObservableCollectionEx<ITreeViewTabProvider> tabsVPConnectionSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabVPartConnectionSettingsTabInnerCornerSingleLayer, tabVPartConnectionSettingsTabOuterCornerSingleLayer };
            var tVPConnectionSettings = new TreeViewNodeProvider(captionVPConnectionSettings, tabsVPConnectionSettings, "LOutterCornerInner") { ImageResourceName = TreeImagesBasePathPartConf + "VConnectionTree.png", Data = sas.VConnectionSettings, IsVisible = isVisibleTreeOrTab };
            TreeNodes.Add(tVPConnectionSettings);
            //FreeEndConnectionSettings
            var tabPartConnectionSettingsTabStartEndConnectionSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionStartEndConnection"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\EndConnection\\Start-End-Connection-Inner\\", "EndConnectionTree_Tab1") { Data = sas.FreeEndConnectionSettings.StartEndConnectionSheatingSettings, IsVisible = isVisibleTreeOrTab };
            // The two free-end tabs share the same first argument, which differs from the one used
            // by the start/end tab.
            var tabPartConnectionSettingsTabFreeEndSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSingleSettingsTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionFreeEndStart"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\EndConnection\\Free-End-Outer-Inner\\", "EndConnectionTree_Tab3") { Data = sas.FreeEndConnectionSettings.FreeEndConnectionSheatingSettings, };
            var tabPartConnectionSettingsTabFreeEndEndSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSingleSettingsTabSingleLayer", Localization.GetString("globalCaptionFreeEndEnd"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\EndConnection\\Free-End-End-Outer-Inner\\", "EndConnectionTree_Tab4") { Data = sas.FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings };
            string captionFreeEndsSettings = Localization.GetString("globalCaptionFreeEndConnection");
            ObservableCollectionEx<ITreeViewTabProvider> tabsFreeEndsSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabPartConnectionSettingsTabStartEndConnectionSingleLayer, tabPartConnectionSettingsTabFreeEndSingleLayer, tabPartConnectionSettingsTabFreeEndEndSingleLayer };
            // The node binds the whole FreeEndConnectionSettings, while its three tabs bind its
            // three sub-settings.
            var tFreeEndsSettings = new TreeViewNodeProvider(captionFreeEndsSettings, tabsFreeEndsSettings, "FConnection") { ImageResourceName = TreeImagesBasePathPartConf + "EndConnectionTree.png", Data = sas.FreeEndConnectionSettings };
            TreeNodes.Add(tFreeEndsSettings);
            //TConnectionSettings
            var tabTPartConnectionSettingsTabSingleLayer = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Localization.GetString("globalCaptionTConnection"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\NonSheathingParts\\Images\\Tabs\\T\\", "TConnectionTree_Tab1") { Data = sas.TConnectionSettings };
            string captionTPartConnectionSettings = Localization.GetString("globalCaptionTConnection");
            ObservableCollectionEx<ITreeViewTabProvider> tabsTPartConnectionSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabTPartConnectionSettingsTabSingleLayer };
            var tTPartConnectionSettings = new TreeViewNodeProvider(captionTPartConnectionSettings, tabsTPartConnectionSettings, "TConnection") { ImageResourceName = TreeImagesBasePathPartConf + "TConnectionTree.png", Data = sas.TConnectionSettings, IsVisible = isVisibleTreeOrTab };
            TreeNodes.Add(tTPartConnectionSettings);
            // DisplayName is set on the tab here; the sheathing builder leaves it unset.
            var cncSettings = new CncNailingTab { DisplayName = Localization.GetString("globalCaptionPartCncNailing"), Data = sas.CncNailingSettings };
            string captionCncNailingSettings = Localization.GetString("globalCaptionPartCncNailing");
            ObservableCollectionEx<ITreeViewTabProvider> tabsCncNailingSettings = new ObservableCollectionEx<ITreeViewTabProvider> { cncSettings };
            // Shown only when OPEN_ALL_TREE is true, whatever the host type, so this node does not
            // follow isVisibleTreeOrTab.
            var tCncNailingSettings = new TreeViewNodeProvider(captionCncNailingSettings, tabsCncNailingSettings, "SheathingCncNailing") { ImageResourceName = TreeImagesBasePathPartConf + "SheathingLayoutTree.png", Data = sas.SheatingLayoutSettings, IsVisible = GLOBAL_SETTINGS.OPEN_ALL_TREE };
            TreeNodes.Add(tCncNailingSettings);
        }

        /// <summary>
        /// Builds the same ten node kinds in the same order as the part builder, but most settings
        /// are split into InnerSheathing and OuterSheathing halves with one dedicated tab provider
        /// per half. Node icons come from TreeImagesBasePathSheathingConf.
        /// </summary>
        private void InitTabsSheathingConfiguration(SheathingConfigurationVM sas, bool isVisibleTreeOrTab)
        {
            // Display attributes are prepared on each sub-settings object before binding;
            // dimensions and L connection get false, V connection gets true, and the rest use
            // their parameterless form.
            sas.SheatingDimensionSettings.InitDisplayAttributes(false);
            sas.LConnectionSettings.InitDisplayAttributes(false); // jer nisu dobro parsane
            sas.VConnectionSettings.InitDisplayAttributes(true); // jer nisu dobro parsane
            sas.TConnectionSettings.InitDisplayAttributes();
            sas.FreeEndConnectionSettings.InitDisplayAttributes();
            sas.SheatingLayoutSettings.InitDisplayAttributes();
            sas.SheatingMarkSettings.InitDisplayAttributes();
            sas.AdditionalOpeningOffsets.InitDisplayAttributes();
            //dimensions
            var tabSheatingDimensions = new SheatingDimensionsTabProvider { Data = sas.SheatingDimensionSettings };
            string captionSheatingDimensions = Localization.GetString("globalCaptionSheatingDimensions");
            ObservableCollectionEx<ITreeViewTabProvider> tabsSheatingDimensions = new ObservableCollectionEx<ITreeViewTabProvider> { tabSheatingDimensions };
            var tSheatingDimensions = new TreeViewNodeProvider(captionSheatingDimensions, tabsSheatingDimensions, "SheatingDimensions") { ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingDimensionsTree.png", Data = sas.SheatingDimensionSettings };
            TreeNodes.Add(tSheatingDimensions);
            //Sheating layout

            var tabInnerPart = new SheatingLayoutInnerTabProvider() { Data = sas.SheatingLayoutSettings.InnerSheathing };
            var tabOuterPart = new SheatingLayoutOuterTabProvider { Data = sas.SheatingLayoutSettings.OuterSheathing };

            // The division-profile tabs are created alongside the layout tabs but go into the
            // separate division-profile node below, and they bind the same InnerSheathing and
            // OuterSheathing objects as the layout tabs.
            var tabDivisionProfileInnerPart = new DivisionProfileInnerTabProvider() { Data = sas.SheatingLayoutSettings.InnerSheathing };
            var tabsDivisionProfileOuterPart = new DivisionProfileOuterTabProvider { Data = sas.SheatingLayoutSettings.OuterSheathing };
            string caption = Localization.GetString("globalCaptionSheathingLayout");
            ObservableCollectionEx<ITreeViewTabProvider> tabsSheatingLayout = new ObservableCollectionEx<ITreeViewTabProvider> { tabInnerPart, tabOuterPart };
            var tSheatingLayout = new TreeViewNodeProvider(caption, tabsSheatingLayout, "SheathingLayout") { ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png", Data = sas.SheatingLayoutSettings };
            TreeNodes.Add(tSheatingLayout);
            //DivisionProfileSetting
            string captionDivisionProfileSettings = Localization.GetString("globalCaptionDivisionProfile");
            ObservableCollectionEx<ITreeViewTabProvider> tabsDivisionProfileSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabDivisionProfileInnerPart, tabsDivisionProfileOuterPart };
            // Like the layout node, this node's Data and icon are the layout settings and the
            // layout image.
            var tDivisionProfileSettings = new TreeViewNodeProvider(captionDivisionProfileSettings, tabsDivisionProfileSettings, "DivisionProfile") { ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png", Data = sas.SheatingLayoutSettings };
            TreeNodes.Add(tDivisionProfileSettings);
            //Sheating mark
            var tabsSheathingMarkInner = new SheatingMarkInnerTabProvider { Data = sas.SheatingMarkSettings.InnerSheathing };
            var tabsSheathingMarkOuter = new SheatingMarkOuterTabProvider { Data = sas.SheatingMarkSettings.OuterSheathing };
            string captionSheathingMarkSettings = Localization.GetString("globalCaptionSheathingMark");
            ObservableCollectionEx<ITreeViewTabProvider> tabsSheathingMarkSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabsSheathingMarkInner, tabsSheathingMarkOuter };
            var tSheathingMarkSettings = new TreeViewNodeProvider(captionSheathingMarkSettings, tabsSheathingMarkSettings, "SheathingMark") { ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png", Data = sas.SheatingMarkSettings };
            TreeNodes.Add(tSheathingMarkSettings);


            //Positioning
            var tabAdditionalOpeningOffsetTab = new AdditionalOpeningOffsetInnerTabProvider { Data = sas.AdditionalOpeningOffsets.InnerSheathing };
            var tabAdditionalOpeningOffsetOutterTab = new AdditionalOpeningOffsetOutterTabProvider { Data = sas.AdditionalOpeningOffsets.OuterSheathing };
            string captionAdditionalOpeningOffsetSettings = Localization.GetString("globalCaptionOpening");
            ObservableCollectionEx<ITreeViewTabProvider> tabsAdditionalOpeningOffsetSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabAdditionalOpeningOffsetTab, tabAdditionalOpeningOffsetOutterTab };
            var tAdditionalOpeningOffsetSettings = new TreeViewNodeProvider(captionAdditionalOpeningOffsetSettings, tabsAdditionalOpeningOffsetSettings, "Opening") { ImageResourceName = TreeImagesBasePathSheathingConf + "OpeningTree.png", Data = sas.AdditionalOpeningOffsets };
            TreeNodes.Add(tAdditionalOpeningOffsetSettings);

            //LConnectionSettings
            var tabPartConnectionSettingsTabOuterCornerInner = new LOutterCornerInnerTabProvider() { Data = sas.LConnectionSettings.OuterCornerInnerSheatingSettings };
            var tabPartConnectionSettingsTabOuterCornerOuter = new LOuterCornerOuterTabProvider() { Data = sas.LConnectionSettings.OuterCornerOuterSheatingSettings };

            var tabPartConnectionSettingsTabInnerCornerOuter = new LInnerCornerOuterTabProvider() { Data = sas.LConnectionSettings.InnerCornerOuterSheatingSettings };
            var tabPartConnectionSettingsTabInnerCornerInner = new LInnerCornerInnerTabProvider() { Data = sas.LConnectionSettings.InnerCornerInnerSheatingSettings };
            // This is the T-connection tab, created here but added only to the T-connection node
            // further down; it binds TConnectionSettings.Settings rather than TConnectionSettings
            // itself.
            var tabPartConnectionSettingsTab = new ConnectionTabProvider() { Data = sas.TConnectionSettings.Settings };
            string captionLConnectionSettings = Localization.GetString("globalCaptionLConnection");
            // Tab order is outer-corner inner, inner-corner inner, outer-corner outer,
            // inner-corner outer; the V node below uses the same order.
            ObservableCollectionEx<ITreeViewTabProvider> tabsLConnectionSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabPartConnectionSettingsTabOuterCornerInner, tabPartConnectionSettingsTabInnerCornerInner, tabPartConnectionSettingsTabOuterCornerOuter, tabPartConnectionSettingsTabInnerCornerOuter };
            var tLConnectionSettings = new TreeViewNodeProvider(captionLConnectionSettings, tabsLConnectionSettings, "LOutterCornerInner") { ImageResourceName = TreeImagesBasePathSheathingConf + "LConnectionTree.png", Data = sas.LConnectionSettings, IsVisible = isVisibleTreeOrTab };
            TreeNodes.Add(tLConnectionSettings);
            //VConnectionSettings
            var tabVPartConnectionSettingsTabOuterCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionOuterInnerSheating"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Outer-Corner-Inner-Sheating\\", "LConnectionTree_Tab1") { Data = sas.VConnectionSettings.OuterCornerInnerSheatingSettings };
            var tabVPartConnectionSettingsTabOuterCornerOuter = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionOuterOutterSheating"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Outer-Corner-Outer-Sheating\\", "LConnectionTree_Tab3") { Data = sas.VConnectionSettings.OuterCornerOuterSheatingSettings };
            var tabVPartConnectionSettingsTabInnerCornerOuter = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionInnerOuterSheating"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Inner-Corner-Outer-Sheating\\", "LConnectionTree_Tab4") { Data = sas.VConnectionSettings.InnerCornerOuterSheatingSettings };
            var tabVPartConnectionSettingsTabInnerCornerInner = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Localization.GetString("globalCaptionInnerInnerSheating"), "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\V\\Inner-Corner-Inner-Sheating\\", "LConnectionTree_Tab2") { Data = sas.VConnectionSettings.InnerCornerInnerSheatingSettings };
            string captionVPConnectionSettings = Localization.GetString("globalCaptionVConnectionTree");
            ObservableCollectionEx<ITreeViewTabProvider> tabsVPConnectionSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabVPartConnectionSettingsTabOuterCornerInner, tabVPartConnectionSettingsTabInnerCornerInner, tabVPartConnectionSettingsTabOuterCornerOuter, tabVPartConnectionSettingsTabInnerCornerOuter };
            var tVPConnectionSettings = new TreeViewNodeProvider(captionVPConnectionSettings, tabsVPConnectionSettings, "LOutterCornerInner") { ImageResourceName = TreeImagesBasePathSheathingConf + "VConnectionTree.png", Data = sas.VConnectionSettings, IsVisible = isVisibleTreeOrTab };
            TreeNodes.Add(tVPConnectionSettings);
            //FreeEndConnectionSettings
            var tabPartConnectionSettingsTabStartEndConnectionInner = new FreeStartEndInner { Data = sas.FreeEndConnectionSettings.StartEndConnectionInnerSheatingSettings, IsVisible = isVisibleTreeOrTab };
            var tabPartConnectionSettingsTabStartEndConnectionOuter = new FreeStartEndOuter { Data = sas.FreeEndConnectionSettings.StartEndConnectionOuterSheatingSettings, IsVisible = isVisibleTreeOrTab };
            var tabPartConnectionSettingsTabFreeEndStart = new FreeEndStartTabProvider { Data = sas.FreeEndConnectionSettings.FreeEndConnectionSheatingSettings };
            var tabPartConnectionSettingsTabFreeEndEnd = new FreeEndEndTabProvider { Data = sas.FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings };
            string captionFreeEndsSettings = Localization.GetString("globalCaptionFreeEndConnection");
            // The two start/end tabs come first, then free-end start, then free-end end.
            ObservableCollectionEx<ITreeViewTabProvider> tabsFreeEndsSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabPartConnectionSettingsTabStartEndConnectionInner, tabPartConnectionSettingsTabStartEndConnectionOuter, tabPartConnectionSettingsTabFreeEndStart, tabPartConnectionSettingsTabFreeEndEnd };
            var tFreeEndsSettings = new TreeViewNodeProvider(captionFreeEndsSettings, tabsFreeEndsSettings, "FConnection") { ImageResourceName = TreeImagesBasePathSheathingConf + "EndConnectionTree.png", Data = sas.FreeEndConnectionSettings };
            TreeNodes.Add(tFreeEndsSettings);
            //TConnectionSettings
            string captionTPartConnectionSettings = Localization.GetString("globalCaptionTConnection");
            // The only tab here is the ConnectionTabProvider built in the L-connection section.
            ObservableCollectionEx<ITreeViewTabProvider> tabsTPartConnectionSettings = new ObservableCollectionEx<ITreeViewTabProvider> { tabPartConnectionSettingsTab };
            var tTPartConnectionSettings = new TreeViewNodeProvider(captionTPartConnectionSettings, tabsTPartConnectionSettings, "TConnection") { ImageResourceName = TreeImagesBasePathSheathingConf + "TConnectionTree.png", Data = sas.TConnectionSettings, IsVisible = isVisibleTreeOrTab };
            TreeNodes.Add(tTPartConnectionSettings);

            // Unlike the part builder, no DisplayName is set on this tab.
            var cncSettings = new CncNailingTab { Data = sas.CncNailingSettings };
            string captionCncNailingSettings = Localization.GetString("globalCaptionSheathingCncNailing");
            ObservableCollectionEx<ITreeViewTabProvider> tabsCncNailingSettings = new ObservableCollectionEx<ITreeViewTabProvider> { cncSettings };
            // As in the part builder, visibility depends only on OPEN_ALL_TREE.
            var tCncNailingSettings = new TreeViewNodeProvider(captionCncNailingSettings, tabsCncNailingSettings, "SheathingCncNailing") { ImageResourceName = TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png", Data = sas.SheatingLayoutSettings, IsVisible = GLOBAL_SETTINGS.OPEN_ALL_TREE};
            TreeNodes.Add(tCncNailingSettings);
        }

        /// <summary>
        /// Runs once from InitTabs with null arguments and then on every PropertyChanged from SAS.
        /// Neither argument is read; each call refreshes every tab in the tree, not only the one
        /// tied to the changed property.
        /// </summary>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            // The outer catch swallows failures while walking the nodes, which ends the pass
            // silently.
            try
            {

                // foreach casts each element to TreeViewNodeProvider; an element of another type
                // throws, and the outer catch stops the rest of the pass.
                foreach (TreeViewNodeProvider node in TreeNodes)
                {
                    foreach (ITreeViewTabProvider t in node.TabsProvider)
                    {
                        // The per-tab catch lets one failing tab be skipped without stopping the
                        // refresh of the tabs after it.
                        try
                        {
                            // Looks up a public method by name only, so tab types without
                            // RefreshTabImages are skipped. If a tab type has several public
                            // overloads of that name, the lookup throws and the inner catch skips
                            // that tab.
                            var m = t.GetType().GetMethod("RefreshTabImages");
                            if (m != null)
                            {
                                // SAS is checked on every tab, so nothing is invoked when SAS is
                                // null or of another type.
                                if (SAS is PartConfigurationVM || SAS is SheathingConfigurationVM)
                                {
                                    // SAS is passed as the single argument. A method with a
                                    // different parameter list, or an exception inside it (wrapped
                                    // by reflection), ends up in the inner catch and is dropped.
                                    m.Invoke(t, new object[] { SAS });
                                }
                            }
                        }
                        catch (Exception)
                        {


                        }
                    }
                }
            }
            catch (Exception)
            {


            }
        }

    }
}
