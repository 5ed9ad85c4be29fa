/*
 * Tab providers for a tree-view settings window, each fixing its TAG, display name and side image
 * path in its constructor. Most also have a RefreshTabImages that turns the current rebar
 * dimensioning settings into an inner image file name, appending short suffixes for each enabled
 * option, and points TabInnerImage at that pack resource. Exceptions while reading the settings
 * are swallowed, which leaves the previous inner image in place.
 */
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// RefreshTabImages does nothing here, so this tab only ever shows the side image set below.
    /// </summary>
    public class TagSettingsTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
        }

        public TagSettingsTabProvider()
        {
            TAG = "TagSettingsTabProvider";
            this.DisplayName = "Tag Settings";
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\OpeningsSide.png";

        }
    }

    /// <summary>
    /// Both images are fixed in the constructor, so refreshing has nothing to change.
    /// </summary>
    public class RebarDimensionCategoriesTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
        }

        public RebarDimensionCategoriesTabProvider()
        {
            TAG = "RebarReinforcementCategories";
            this.DisplayName = "Dimensioning";
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimensioningSide.png";
            this.TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\Dimensioning.png";

        }

    }

    public class RebarParallelTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            // The name is the prefix, the parallel-plane suffixes, an underscore that is always
            // added, then the perpendicular-plane suffixes. Example: parallel distances on and
            // faces off, perpendicular both on, gives "DimRebarsHVD_HVDE.png"; all off gives
            // "DimRebars_.png".
            try
            {
                // Concatenating with an empty string turns a null TAG into an empty prefix instead
                // of throwing; with the constructor's TAG the prefix is "DimRebars".
                string imageName = "" + this.TAG;
                if (settings.RebarSettings.ParallelToViewPlane.DistancesBetweenRebars) imageName += "HVD";
                if (settings.RebarSettings.ParallelToViewPlane.IncludeHostElementFaces) imageName += "E";
                imageName = imageName + "_";
                if (settings.RebarSettings.PerpendicularToViewPlane.DistancesBetweenRebars) imageName += "HVD";
                if (settings.RebarSettings.PerpendicularToViewPlane.IncludeHostElementFaces) imageName += "E";
                imageName = imageName + ".png";
                // If any settings object along the path is null, the exception is caught and
                // TabInnerImage keeps its earlier value.
                TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component/Forms/Resources/Images/SM/Tabs/" + imageName;
            }
            catch { }
        }
        public RebarParallelTabProvider()
        {
            TAG = "DimRebars";
            this.DisplayName = "Parallel to View Plane";
            // The side image name follows TAG, so changing TAG also changes which resource is
            // loaded.
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\" + TAG + "Side.png";

        }
    }

    public class RebarParallelAndPerpendicularTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                // The prefix is the literal "DimRebars" rather than this tab's TAG, so this tab,
                // the parallel tab and the perpendicular tab all produce the same file name for
                // the same settings.
                string imageName = "DimRebars";
                if (settings.RebarSettings.ParallelToViewPlane.DistancesBetweenRebars) imageName += "HVD";
                if (settings.RebarSettings.ParallelToViewPlane.IncludeHostElementFaces) imageName += "E";
                imageName = imageName + "_";
                if (settings.RebarSettings.PerpendicularToViewPlane.DistancesBetweenRebars) imageName += "HVD";
                if (settings.RebarSettings.PerpendicularToViewPlane.IncludeHostElementFaces) imageName += "E";
                imageName = imageName + ".png";
                TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component/Forms/Resources/Images/SM/Tabs/" + imageName;
            }
            catch { }
        }
        public RebarParallelAndPerpendicularTabProvider()
        {
            TAG = "RebarParallelAndPerpendicular";
            this.DisplayName = "Common Dimensioning In View";
            // Shares the side image of the other rebar dimensioning tabs instead of deriving it
            // from TAG.
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimRebarsSide.png";

        }
    }

    public class RebarPerpendicularTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                try
                {
                    // Same name rules as the parallel tab: parallel suffixes, underscore,
                    // perpendicular suffixes, using the literal "DimRebars" prefix.
                    string imageName = "DimRebars";
                    if (settings.RebarSettings.ParallelToViewPlane.DistancesBetweenRebars) imageName += "HVD";
                    if (settings.RebarSettings.ParallelToViewPlane.IncludeHostElementFaces) imageName += "E";
                    imageName = imageName + "_";
                    if (settings.RebarSettings.PerpendicularToViewPlane.DistancesBetweenRebars) imageName += "HVD";
                    if (settings.RebarSettings.PerpendicularToViewPlane.IncludeHostElementFaces) imageName += "E";
                    imageName = imageName + ".png";
                    TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\" + imageName;
                }
                catch { }
            }
            catch { }
        }
        public RebarPerpendicularTabProvider()
        {
            TAG = "RebarPerpendicular";
            this.DisplayName = "Perpendicular to View Plane";
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimRebarsSide.png";

        }

    }
    public class RebarDimRulesTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                try
                {
                    string imageName = "" + TAG;
                    // Each rule is compared for equality, so at most one of BR, NL or TL is
                    // appended, and a rule value other than these three adds none. Example:
                    // TopLeftRule with UseMaxDistance gives "DimRebarsRulesTL" plus "E", that is
                    // "DimRebarsRulesTLE.png".
                    if (settings.RebarSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.BottomRight) imageName += "BR";
                    if (settings.RebarSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.NoRules) imageName += "NL";
                    if (settings.RebarSettings.CommonDimensioningInView.PositioningRule == RebarDimensionPositioningRules.TopLeftRule) imageName += "TL";
                    if (settings.RebarSettings.CommonDimensioningInView.UseMaxDistance) imageName += "E";
                    imageName = imageName + ".png";
                    TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\" + imageName;
                }
                catch { }
            }
            catch { }
        }
        public RebarDimRulesTabProvider()
        {
            TAG = "DimRebarsRules";
            this.DisplayName = "Dimensioning Rules";
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\" + TAG + "Side.png";

        }
    }

    public class RebarParallelBarSetsInViewTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                // Only one group of options applies here, so there is no underscore part. Example:
                // both options on gives "DimRebarsParallelSetHVDE.png"; both off gives
                // "DimRebarsParallelSet.png".
                string imageName = "" + TAG;
                if (settings.RebarSettings.ParallelBarSetsInView.DistancesBetweenRebars) imageName += "HVD";
                if (settings.RebarSettings.ParallelBarSetsInView.IncludeHostElementFaces) imageName += "E";
                imageName = imageName + ".png";
                TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\" + imageName;
            }
            catch { }
        }
        public RebarParallelBarSetsInViewTabProvider()
        {
            TAG = "DimRebarsParallelSet";
            this.DisplayName = "Parallel Bar Sets";
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\" + TAG + "Side.png";

        }
    }

    public class RebarSingleBarInViewTabProvider : TreeViewTabProviderBase
    {
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                // The fixed prefix differs from TAG ("RebarSingle"). Suffixes are added in the
                // order HVD, "_P", "I", so all three on gives "DimRebarsSingleHVD_PI.png" and none
                // gives "DimRebarsSingle.png"; reordering these checks would change the file names
                // looked up.
                string imageName = "DimRebarsSingle";
                if (settings.RebarSettings.SingleBarInView.DistancesBetweenRebars) imageName += "HVD";
                if (settings.RebarSettings.SingleBarInView.PutDimensionOnStraigthBarOutsideHostFaces) imageName += "_P";
                if (settings.RebarSettings.SingleBarInView.IncludeHostElementFaces) imageName += "I";
                imageName = imageName + ".png";
                TabInnerImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\Tabs\\" + imageName;
            }
            catch { }
        }
        public RebarSingleBarInViewTabProvider()
        {
            TAG = "RebarSingle";
            this.DisplayName = "Put Dimensions for Single Bars";
            // Fixed side image name, since TAG here would not match the resource.
            this.TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\DimRebarsSingleSide.png";

        }
    }
}
