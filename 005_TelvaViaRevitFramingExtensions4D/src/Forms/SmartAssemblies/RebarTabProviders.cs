using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using Prism.Events;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
#if false // built from TagSettingsTab.cs
    public class RebarParallelAndPerpendicularTabProvider : TreeViewTabProviderBase
    {
        public RebarParallelAndPerpendicularTabProvider()
        {
            TAG = "RebarParallelAndPerpendicular";
            DisplayName = "Parallel and Perpendicular";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarParallelAndPerpendicularSide.png";
        }
        /// <summary>
        /// With both options off, "NO" is used. With both on, the name ends in "PO", for example
        /// RebarParallelAndPerpendicularPO.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "RebarParallelAndPerpendicular";

                if (settings.RebarSettings.ParallelToViewPlane.EnableDimensioning)
                    PreImage += "P";

                if (settings.RebarSettings.PerpendicularToViewPlane.EnableDimensioning)
                    PreImage += "O";

                if (!settings.RebarSettings.ParallelToViewPlane.EnableDimensioning &&
                    !settings.RebarSettings.PerpendicularToViewPlane.EnableDimensioning)
                    PreImage += "NO";


                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }
    }
    public class RebarDimRulesTabProvider : TreeViewTabProviderBase
    {

        public RebarDimRulesTabProvider()
        {
            TAG = "RebarDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarDimRulesSide.png";
        }
        /// <summary>
        /// Only the rule for bars parallel to the view plane drives this picture. The perpendicular
        /// rule never changes it.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "RebarDimRules";


                if (settings.RebarSettings.ParallelToViewPlane.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "TL";

                if (settings.RebarSettings.ParallelToViewPlane.PositioningRule == DimensionPositioningRules.NoRule)
                    PreImage += "NS";


                PreImage += ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }
#endif
    public class RebarSplitOnEqualityTabProvider : TreeViewTabProviderBase
    {

        public RebarSplitOnEqualityTabProvider()
        {
            TAG = "RebarSplitOnEquality";
            DisplayName = "Split On Equality";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarSplitOnEqualitySide.png";
        }
        /// <summary>
        /// Same naming scheme as the other split tabs, driven by RebarsSplitOnEquality.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "RebarSplitOnEquality";

                if (settings.RebarsSplitOnEquality.SplitOnEquality)
                    PreImage = PreImage + "E";

                if (settings.RebarsSplitOnEquality.SplitEqAllObjects)
                    PreImage += "OO";

                PreImage = PreImage + ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }

    }

#if false // built from TagSettingsTab.cs
    public class RebarParallelBarSetsInViewTabProvider : TreeViewTabProviderBase
    {
        public RebarParallelBarSetsInViewTabProvider()
        {
            TAG = "RebarParallelBarSetsInView";
            DisplayName = "Parallel Bars";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarParallelBarSetsInViewSide.png";
        }
        /// <summary>
        /// The base name differs from the tag and the class name. Suffixes follow in a fixed order:
        /// V, one lengthening code, M, then LL. For example, visible box dimension with marks gives
        /// RebarsDimensionsVBarSetsVUBM.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "RebarsDimensionsVBarSets";

                if (settings.RebarSettings.ParallelBarSetsInView.VisibilityD)
                    PreImage += "V";

                if (settings.RebarSettings.ParallelBarSetsInView.LengthementType == RebarLengthementBarSetTypes.BoxDimension)
                    PreImage += "UB";

                if (settings.RebarSettings.ParallelBarSetsInView.LengthementType == RebarLengthementBarSetTypes.OffsetFromReference)
                    PreImage += "UO";

                if (settings.RebarSettings.ParallelBarSetsInView.LengthementType == RebarLengthementBarSetTypes.SpanDimension)
                    PreImage += "US";

                if (settings.RebarSettings.ParallelBarSetsInView.InFirstSet.EnableMarkAssignment)
                    PreImage += "M";

                if (settings.RebarSettings.ParallelBarSetsInView.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "LL";

                PreImage = PreImage + ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {

            }
        }
    }

    public class RebarSingleBarInViewTabProvider : TreeViewTabProviderBase
    {
        public RebarSingleBarInViewTabProvider()
        {
            TAG = "RebarSingleBarInView";
            DisplayName = "Single Bars";
            TabOutterImage = "pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\\Forms\\Resources\\Images\\SM\\TabSide\\RebarSingleBarInViewSide.png";
        }
        /// <summary>
        /// Exactly one of SA and NSA is always added, so every name carries one of them. The order
        /// is V, lengthening code, SA or NSA, line code, LL, then M. For example, visible clear
        /// spacing with hook switch gives RebarDimensionsSingleBarVUCSSA.png.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string PreImage = "RebarDimensionsSingleBar";

                if (settings.RebarSettings.SingleBarInView.VisibilityD)
                    PreImage += "V";

                if (settings.RebarSettings.SingleBarInView.LengthementType == RebarLengthementSingleBarTypes.ClearSpacing)
                    PreImage += "UCS";

                if (settings.RebarSettings.SingleBarInView.LengthementType == RebarLengthementSingleBarTypes.CantToCant)
                    PreImage += "UCC";

                if (settings.RebarSettings.SingleBarInView.LengthementType == RebarLengthementSingleBarTypes.BarSpacing)
                    PreImage += "UBS";

                if (settings.RebarSettings.SingleBarInView.EnableSwitchToHook)
                    PreImage += "SA";

                if (!settings.RebarSettings.SingleBarInView.EnableSwitchToHook)
                    PreImage += "NSA";

                // SpriteDown maps to "LOU" and SpriteUp to "LOD". The image names depend on this
                // pairing as written.
                if (settings.RebarSettings.SingleBarInView.ChangeLinesPositioning == LinesPositioningTypes.SpriteDown)
                    PreImage += "LOU";

                if (settings.RebarSettings.SingleBarInView.ChangeLinesPositioning == LinesPositioningTypes.SpriteUp)
                    PreImage += "LOD";

                // Unlike the parallel-sets tab, LL comes before M here.
                if (settings.RebarSettings.SingleBarInView.PositioningRule == DimensionPositioningRules.ToLesserDomen)
                    PreImage += "LL";

                if (settings.RebarSettings.SingleBarInView.InFirstSet.EnableMarkAssignment)
                    PreImage += "M";


                PreImage = PreImage + ".png";

                TabInnerImage = "..\\Resources\\Images\\SM\\Tabs\\" + PreImage;

            }
            catch
            {
            }
        }
    }
#endif
}
