using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Prism.Events;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using System.IO;
using System.Linq;
using TelvaVia.Repository.Configuration;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// One dimensioning configuration of the assembly drawings: how the main element, hosted steel
    /// and concrete details and rebars are dimensioned.
    /// </summary>
    public class SmartAssembliesSettingsVM : NotifyingSettings
    {
        private DimensionPositioningRules _positioningRule;
        private bool _joinStandartCuts;
        private bool _joinNonStandartCuts;
        private bool _joinStandartAndNonStandartCuts;
        private bool _joinOpeningsInOneLine;
        private double _cutIsOpeningIfBiggerThen;
        private bool _hideOldUiOptions;
        private bool _hostedOnlyTotalDimensionSteel;
        private bool _hostedLinesInGeometryArePrioritySteel;
        private bool _hostedOnlyTotalDimensionConrete;

        /// <summary>Set by the configuration window; null when no window listens.</summary>
        [XmlIgnore]
        public IEventAggregator _eventAggregator;

        [Browsable(false)]
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public DimensionPositioningRules PositioningRule { get => _positioningRule; set => Set(ref _positioningRule, value); }
        public bool JoinStandartCuts { get => _joinStandartCuts; set => Set(ref _joinStandartCuts, value); }
        public bool JoinNonStandartCuts { get => _joinNonStandartCuts; set => Set(ref _joinNonStandartCuts, value); }
        public bool JoinStandartAndNonStandartCuts { get => _joinStandartAndNonStandartCuts; set => Set(ref _joinStandartAndNonStandartCuts, value); }
        public bool JoinOpeningsInOneLine { get => _joinOpeningsInOneLine; set => Set(ref _joinOpeningsInOneLine, value); }

        /// <summary>A cut larger than this is dimensioned as an opening.</summary>
        public double CutIsOpeningIfBiggerThen { get => _cutIsOpeningIfBiggerThen; set => Set(ref _cutIsOpeningIfBiggerThen, value); }

        /// <summary>Hides the hosted details and rebar nodes of the older window.</summary>
        public bool HideOldUiOptions { get => _hideOldUiOptions; set => Set(ref _hideOldUiOptions, value); }
        public bool HostedOnlyTotalDimensionSteel { get => _hostedOnlyTotalDimensionSteel; set => Set(ref _hostedOnlyTotalDimensionSteel, value); }
        public bool HostedLinesInGeometryArePrioritySteel { get => _hostedLinesInGeometryArePrioritySteel; set => Set(ref _hostedLinesInGeometryArePrioritySteel, value); }
        public bool HostedOnlyTotalDimensionConrete { get => _hostedOnlyTotalDimensionConrete; set => Set(ref _hostedOnlyTotalDimensionConrete, value); }

        public ElementSidesPriorities MainElementPriorities { get; set; } = new ElementSidesPriorities();
        public MainElementVisibility VisibilityMainElement { get; set; } = new MainElementVisibility();
        public HostedDetailsVisibility VisibilitySteelDetails { get; set; } = new HostedDetailsVisibility();
        public HostedDetailsVisibility VisibilityConcreteDetails { get; set; } = new HostedDetailsVisibility();
        public SplitOnEqualitySettings MainElementSplitOnEquality { get; set; } = new SplitOnEqualitySettings();
        public SplitOnEqualitySettings HostedSteelSplitOnEquality { get; set; } = new SplitOnEqualitySettings();
        public SplitOnEqualitySettings HostedConcreteSplitOnEquality { get; set; } = new SplitOnEqualitySettings();
        public SplitOnEqualitySettings RebarsSplitOnEquality { get; set; } = new SplitOnEqualitySettings();
        public AllowRebars RebarSettings { get; set; } = new AllowRebars();
        public DimensionPriorities DimesnionPrioritys { get; set; } = new DimensionPriorities();

        private string _configurationName = "Default";

        /// <summary>The configuration's name; its file in the dimensioning configuration folder is named after it.</summary>
        [Browsable(false)]
        public string ConfigurationName { get => _configurationName; set => Set(ref _configurationName, value); }

        /// <summary>The default dimensioning configuration; a new one when its file is missing or can't be read.</summary>
        public static SmartAssembliesSettingsVM GetConfig()
        {
            string path = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            string name = DefaultConfigurationNameProvider.GetDefaultConfigInfo(path).ConfigurationName;
            if (string.IsNullOrEmpty(name)) name = "Default";
            return SmartAssembliesCache.Read(Path.Combine(path, name + ".xml")) ?? new SmartAssembliesSettingsVM { ConfigurationName = name };
        }

        /// <summary>Writes each configuration to its file, named after it.</summary>
        public static void Persist(IEnumerable<SmartAssembliesSettingsVM> configurations)
        {
            string path = GLOBAL_PARAMETERS.GetDimensioningConfigPath();
            Directory.CreateDirectory(path);
            var serializer = new XmlSerializer(typeof(SmartAssembliesSettingsVM));
            foreach (SmartAssembliesSettingsVM configuration in configurations.Where(c => c != null))
            {
                using (var writer = new StreamWriter(Path.Combine(path, configuration.ConfigurationName + ".xml")))
                {
                    serializer.Serialize(writer, configuration);
                }
            }
            SmartAssembliesCache.Clear();
        }

        private bool _joinSideCutsTogether;

        /// <summary>Cuts on the left and right sides are dimensioned in one chain.</summary>
        public bool JoinSideCutsTogether { get => _joinSideCutsTogether; set => Set(ref _joinSideCutsTogether, value); }

        public OpeningDimensioningSettings OpeningSettings { get; set; } = new OpeningDimensioningSettings();

        private double _distanceFromElementFactor = 1;
        private double _dimensionOpeningHoleIfGreaterThan;
        private double _dimensionStandardCutIfGreaterThan;
        private double _dimensionNonStandardCutIfGreaterThan;
        private bool _filterMainElementFacesByMaterial = true;
        private bool _onlyTotalNonStandardCut;
        private bool _moveOutIntersectedDimensionText = true;
        private TotalDimensionPositioningRule _totalDimensionPosition;

        /// <summary>How far from the element, in steps of the view's dimension distance, the first row goes.</summary>
        public double DistanceFromElementFactor { get => _distanceFromElementFactor; set => Set(ref _distanceFromElementFactor, value); }
        /// <summary>Openings and holes not larger than this (feet) across the view get no dimension.</summary>
        public double DimensionOpeningHoleIfGreaterThan { get => _dimensionOpeningHoleIfGreaterThan; set => Set(ref _dimensionOpeningHoleIfGreaterThan, value); }
        public double DimensionStandardCutIfGreaterThan { get => _dimensionStandardCutIfGreaterThan; set => Set(ref _dimensionStandardCutIfGreaterThan, value); }
        public double DimensionNonStandardCutIfGreaterThan { get => _dimensionNonStandardCutIfGreaterThan; set => Set(ref _dimensionNonStandardCutIfGreaterThan, value); }
        /// <summary>Only the main element's faces of its own material are measured.</summary>
        public bool FilterMainElementFacesByMaterial { get => _filterMainElementFacesByMaterial; set => Set(ref _filterMainElementFacesByMaterial, value); }
        /// <summary>A non-standard cut gets only its total, not its segments.</summary>
        public bool OnlyTotalNonStandardCut { get => _onlyTotalNonStandardCut; set => Set(ref _onlyTotalNonStandardCut, value); }
        /// <summary>Dimension texts that overlap are moved aside.</summary>
        public bool MoveOutIntersectedDimensionText { get => _moveOutIntersectedDimensionText; set => Set(ref _moveOutIntersectedDimensionText, value); }
        /// <summary>Where the total height row stands.</summary>
        public TotalDimensionPositioningRule TotalDimensionPosition { get => _totalDimensionPosition; set => Set(ref _totalDimensionPosition, value); }

        public SavedElementType CommonDimensionType { get; set; } = new SavedElementType();
        public SavedElementType TotalDimensionType { get; set; } = new SavedElementType();

        /// <summary>Whether the smart dimensions configuration dimensions the steel and concrete details.</summary>
        public SmartDimensionSettings SmartDimensionSettings { get; set; } = new SmartDimensionSettings();
    }
}
