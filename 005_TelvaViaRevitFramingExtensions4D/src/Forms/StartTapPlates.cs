using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    #region Main Tabs
    /// <summary>
    /// Provides the Standard Cuts tab. Its inner image name is assembled from fixed segments, so
    /// every combination it can produce must exist as a PNG under the Tabs folder.
    /// </summary>
    public class StandartCutsTabProvider : TreeViewTabProviderBase
    {
        public StandartCutsTabProvider()
        {
            TAG = "StandartCuts";
            DisplayName = "StandardCuts";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\StandartCutsSide.png";
        }

        /// <summary>
        /// Rebuilds the inner image name from the current settings in a fixed order: the
        /// positioning suffix first, then the join suffix. For example, the enum's default (zero)
        /// value with JoinStandartAndNonStandartCuts set yields "StandartCutsTLJALL.png".
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                var tagS = "StandartCuts";
                // Compares against the enum's zero value rather than a named member. Any rule
                // other than that value or NoRule adds no positioning suffix.
                if (settings.PositioningRule == default(DimensionPositioningRules))
                {
                    tagS += "TL";
                }
                else if (settings.PositioningRule == DimensionPositioningRules.NoRule)
                {
                    tagS += "NS";
                }
                // JoinStandartAndNonStandartCuts takes precedence over JoinStandartCuts, so at
                // most one join suffix is ever appended.
                if (settings.JoinStandartAndNonStandartCuts)
                {
                    tagS += "JALL";
                }
                else if (settings.JoinStandartCuts)
                {
                    tagS += "J";
                }
                // The inner image is a relative path, unlike the pack URI used for the outer image
                // in the constructor.
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";

            }
            catch
            {

            }
        }
    }

    public class OpeningsTabProvider : TreeViewTabProviderBase
    {
        public OpeningsTabProvider()
        {
            TAG = "Openings";
            DisplayName = "Openings";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\OpeningsSide.png";
        }

        /// <summary>
        /// Adds up to three independent suffixes in this order: positioning, join, then a threshold
        /// suffix that is always present. For example, NoRule with JoinOpeningsInOneLine set and a
        /// threshold of 4 yields "OpeningsNSJDC.png".
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                var tagS = "Openings";
                if (settings.PositioningRule == default(DimensionPositioningRules))
                {
                    tagS += "TL";
                }
                else if (settings.PositioningRule == DimensionPositioningRules.NoRule)
                {
                    tagS += "NS";
                }
                if (settings.JoinOpeningsInOneLine)
                {
                    tagS += "J";
                }
                // The check is strictly greater than 4. A value of 5 selects "DO", while 4 or
                // anything lower selects "DC". One of the two is always appended.
                if (settings.CutIsOpeningIfBiggerThen > 4)
                {
                    tagS += "DO";
                }
                else
                {
                    tagS += "DC";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Maps the main-element split-on-equality flag to a tab image. The file names use the
    /// "JointDimensions" stem rather than the TAG value.
    /// </summary>
    public class MeSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public MeSlitOnEqualityTabProvider()
        {
            TAG = "MESlitOnEquality";
            DisplayName = "Split Dimensions on Equality";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\JointDimensionsSide.png";
        }

        /// <summary>
        /// Produces either "JointDimensions.png" or "JointDimensionsJ.png". The empty-string
        /// concatenation has no effect on the result.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string tagS = "JointDimensions";
                if (settings.MainElementSplitOnEquality.SplitDimensionsOnEquality)
                {
                    tagS += "" + "J";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Same scheme as the main-element provider, but it reads the hosted steel split settings and
    /// uses the "HDJointDimensions" image stem.
    /// </summary>
    public class HdSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public HdSlitOnEqualityTabProvider()
        {
            TAG = "HDSlitOnEquality";
            DisplayName = "Split Dimensions on Equality";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HDJointDimensionsSide.png";
        }

        /// <summary>
        /// Yields "HDJointDimensions.png" or "HDJointDimensionsJ.png". A null
        /// HostedSteelSplitOnEquality throws inside the try and leaves the image unchanged.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string tagS = "HDJointDimensions";
                if (settings.HostedSteelSplitOnEquality.SplitDimensionsOnEquality)
                {
                    tagS += "" + "J";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Same scheme again, reading the hosted concrete split settings with the "HMJointDimensions"
    /// stem.
    /// </summary>
    public class HmSlitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public HmSlitOnEqualityTabProvider()
        {
            TAG = "HMSlitOnEquality";
            DisplayName = "Split Dimensions on Equality";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HMJointDimensionsSide.png";
        }

        /// <summary>
        /// Yields "HMJointDimensions.png" or "HMJointDimensionsJ.png" depending on the concrete
        /// split flag.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string tagS = "HMJointDimensions";
                if (settings.HostedConcreteSplitOnEquality.SplitDimensionsOnEquality)
                {
                    tagS += "" + "J";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Unlike the sibling providers, this one derives both image file names from TAG. Renaming TAG
    /// therefore renames the side and tab images it expects.
    /// </summary>
    public class RebarSplitOnEqualityTabProvider : TreeViewTabProviderBase
    {
        public RebarSplitOnEqualityTabProvider()
        {
            TAG = "DimRebarsJointDimensions";
            DisplayName = "Split Dimensions on Equality";
            // With the current TAG, this resolves to "DimRebarsJointDimensionsSide.png".
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\" + TAG + "Side.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                // Starts from TAG, so the result is "DimRebarsJointDimensions.png" or the same
                // name with a trailing "J".
                string tagS = TAG;
                if (settings.RebarsSplitOnEquality.SplitDimensionsOnEquality)
                {
                    tagS += "" + "J";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }


    /// <summary>
    /// Its image stem "HDCommonDimensioning" differs from its TAG, which carries an extra "InView".
    /// </summary>
    public class HdCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HdCommonDimensioningInViewTabProvider()
        {
            TAG = "HDCommonDimensioningInView";
            DisplayName = "Common Dimensioning In View";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HDCommonDimensioningSide.png";
        }

        /// <summary>
        /// Appends one letter per visible steel detail view in the fixed order F, S, B. For
        /// example, front and back visible gives "HDCommonDimensioningFB.png", and none visible
        /// gives the bare stem.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string tagS = "HDCommonDimensioning";
                if (settings.VisibilitySteelDetails.Front )
                {
                    tagS += "" + "F";
                }
                if (settings.VisibilitySteelDetails.Side )
                {
                    tagS += "" + "S";
                }
                if (settings.VisibilitySteelDetails.Back )
                {
                    tagS += "" + "B";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Builds the hosted steel dimensioning-rules image from two independent flags.
    /// </summary>
    public class HdDimensioningRulesTabProvider : TreeViewTabProviderBase
    {
        public HdDimensioningRulesTabProvider()
        {
            TAG = "HDDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HDDimensioningRulesSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string tagS = "HDDimensioningRules";
                // "TL" is always appended regardless of the positioning rule, unlike the cuts and
                // openings providers.
                tagS += "TL";
                // The total-dimension suffix always precedes the lines suffix. Both flags set
                // gives "HDDimensioningRulesTLTDSL.png".
                if (settings.HostedOnlyTotalDimensionSteel)
                {
                    tagS += "TD";
                }
                if (settings.HostedLinesInGeometryArePrioritySteel)
                {
                    tagS += "SL";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }


    /// <summary>
    /// Concrete counterpart of the steel common-dimensioning provider. Here the TAG and the image
    /// stem match.
    /// </summary>
    public class HmCommonDimensioningInViewTabProvider : TreeViewTabProviderBase
    {
        public HmCommonDimensioningInViewTabProvider()
        {
            TAG = "HMCommonDimensioning";
            DisplayName = "Common Dimensioning In View";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HMCommonDimensioningSide.png";
        }

        /// <summary>
        /// Same F, S, B letter order as the steel version, but it reads VisibilityConcreteDetails.
        /// All three visible gives "HMCommonDimensioningFSB.png".
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                string tagS = "HMCommonDimensioning";
                if (settings.VisibilityConcreteDetails.Front)
                {
                    tagS += "" + "F";
                }
                if (settings.VisibilityConcreteDetails.Side)
                {
                    tagS += "" + "S";
                }
                if (settings.VisibilityConcreteDetails.Back)
                {
                    tagS += "" + "B";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// The only provider whose display name comes from localization, and whose inner image is a
    /// fixed pack URI set once at construction.
    /// </summary>
    public class SmartDimensioningTabProvider : TreeViewTabProviderBase
    {
        public SmartDimensioningTabProvider()
        {
            TAG = "SmartDimensioningTabTemplate";
            DisplayName = Tallenex.Mui.Localization.GetString("globalCaptionSmartDimensions");
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\SmartDimensionsSide.png";
            TabInnerImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\Tabs\SmartDimensionsBottom.png";
        }

        /// <summary>
        /// Intentionally leaves the image set by the constructor in place, since nothing in the
        /// settings changes it.
        /// </summary>
        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
        }
    }
    /// <summary>
    /// Concrete counterpart of the steel rules provider. It has only the total-dimension flag and
    /// no lines suffix.
    /// </summary>
    public class HmDimensioningRulesTabProvider : TreeViewTabProviderBase
    {
        public HmDimensioningRulesTabProvider()
        {
            TAG = "HMDimensioningRules";
            DisplayName = "Dimensioning Rules";
            TabOutterImage = @"pack://application:,,,/TelvaVia.Revit.FramingExtensions4D;component\Forms\Resources\Images\SM\TabSide\HMDimensioningRulesSide.png";
        }

        public void RefreshTabImages(SmartAssembliesSettingsVM settings)
        {
            try
            {
                // Always produces either "HMDimensioningRulesTL.png" or
                // "HMDimensioningRulesTLTD.png".
                string tagS = "HMDimensioningRules";
                tagS += "TL";
                if (settings.HostedOnlyTotalDimensionConrete)
                {
                    tagS += "TD";
                }
                TabInnerImage = @"..\Resources\Images\SM\Tabs\" + tagS + ".png";
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Holds a Revit document reference in a plain settable property. The parameterless constructor
    /// leaves it null until ProjectDocument is assigned.
    /// </summary>
    public class WPF_DOC_HACk
    {
        private Autodesk.Revit.DB.Document _projectDocument;
        public Autodesk.Revit.DB.Document ProjectDocument
        {
            get { return _projectDocument; }
            set { _projectDocument = value; }
        }

        public WPF_DOC_HACk() { }

        /// <summary>
        /// Stores the supplied document through the property setter. A null argument is accepted
        /// and simply stored.
        /// </summary>
        public WPF_DOC_HACk(Autodesk.Revit.DB.Document projectDocument)
        {
            ProjectDocument = projectDocument;
        }
    }


    #endregion


}
