using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Prism.Events;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// One dimensioning configuration of the assembly drawings: how the main element, hosted steel
    /// and concrete details and rebars are dimensioned.
    /// </summary>
    public partial class SmartAssembliesSettingsVM : NotifyingSettings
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
    }

    /// <summary>Which views of the main element are dimensioned; VisibilityD is on while any is.</summary>
    public class MainElementVisibility : NotifyingSettings
    {
        private bool _front = true;
        private bool _side = true;
        private bool _back;
        private bool _visibilityD = true;

        public bool Front { get => _front; set => Set(ref _front, value); }
        public bool Side { get => _side; set => Set(ref _side, value); }
        public bool Back { get => _back; set => Set(ref _back, value); }
        public bool VisibilityD { get => _visibilityD; set => Set(ref _visibilityD, value); }

        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            if (e?.PropertyName != nameof(VisibilityD))
                VisibilityD = Front || Side || Back;
        }
    }

    /// <summary>Which views of hosted steel or concrete details are dimensioned.</summary>
    public class HostedDetailsVisibility : NotifyingSettings
    {
        private bool _front;
        private bool _side;
        private bool _back;
        private bool _includePrecastConcreateToConreate;

        public bool Front { get => _front; set => Set(ref _front, value); }
        public bool Side { get => _side; set => Set(ref _side, value); }
        public bool Back { get => _back; set => Set(ref _back, value); }
        public bool IncludePrecastConcreateToConreate { get => _includePrecastConcreateToConreate; set => Set(ref _includePrecastConcreateToConreate, value); }
    }

    /// <summary>Whether equal dimension segments are joined into one ("n x a").</summary>
    public class SplitOnEqualitySettings : NotifyingSettings
    {
        private bool _splitDimensionsOnEquality;
        private bool _splitOnEquality;
        private bool _splitEqAllObjects;

        public bool SplitDimensionsOnEquality { get => _splitDimensionsOnEquality; set => Set(ref _splitDimensionsOnEquality, value); }
        public bool SplitOnEquality { get => _splitOnEquality; set => Set(ref _splitOnEquality, value); }
        public bool SplitEqAllObjects { get => _splitEqAllObjects; set => Set(ref _splitEqAllObjects, value); }
    }

    /// <summary>How the rebars of an assembly are dimensioned, per kind of bar view.</summary>
    public partial class AllowRebars
    {
        public RebarDimensioningSettings ParallelToViewPlane { get; set; } = new RebarDimensioningSettings();
        public RebarDimensioningSettings PerpendicularToViewPlane { get; set; } = new RebarDimensioningSettings();
        public RebarDimensioningSettings ParallelBarSetsInView { get; set; } = new RebarDimensioningSettings();
        public RebarDimensioningSettings SingleBarInView { get; set; } = new RebarDimensioningSettings();
        public RebarPossitioningSettings CommonDimensioningInView { get; set; } = new RebarPossitioningSettings();
    }

    public partial class RebarDimensioningSettings : NotifyingSettings
    {
        private bool _distancesBetweenRebars;
        private bool _includeHostElementFaces;
        private bool _putDimensionOnStraigthBarOutsideHostFaces;

        public bool DistancesBetweenRebars { get => _distancesBetweenRebars; set => Set(ref _distancesBetweenRebars, value); }
        public bool IncludeHostElementFaces { get => _includeHostElementFaces; set => Set(ref _includeHostElementFaces, value); }
        public bool PutDimensionOnStraigthBarOutsideHostFaces { get => _putDimensionOnStraigthBarOutsideHostFaces; set => Set(ref _putDimensionOnStraigthBarOutsideHostFaces, value); }
    }

    public partial class RebarPossitioningSettings : NotifyingSettings
    {
        private RebarDimensionPositioningRules _positioningRule;
        private bool _useMaxDistance;

        public RebarDimensionPositioningRules PositioningRule { get => _positioningRule; set => Set(ref _positioningRule, value); }
        public bool UseMaxDistance { get => _useMaxDistance; set => Set(ref _useMaxDistance, value); }
    }

    /// <summary>The order in which kinds of items are dimensioned, and how notes are placed.</summary>
    public partial class DimensionPriorities
    {
        public List<PriorityItemOnOff<DimensionableItemType>> Priority { get; set; } = new List<PriorityItemOnOff<DimensionableItemType>>();
        public NotePositioningSettings NotePositioningSettings { get; set; } = new NotePositioningSettings();
    }

    public class NotePositioningSettings : NotifyingSettings
    {
        private bool _putNoteUnderlines;
        private bool _noteUnderlineTop;
        private bool _noteUnderlineBottom;
        private bool _noteUnderlineLeft;
        private bool _noteUnderlineRight;
        private bool _joinDimensionCorners;

        public bool PutNoteUnderlines { get => _putNoteUnderlines; set => Set(ref _putNoteUnderlines, value); }
        public bool NoteUnderlineTop { get => _noteUnderlineTop; set => Set(ref _noteUnderlineTop, value); }
        public bool NoteUnderlineBottom { get => _noteUnderlineBottom; set => Set(ref _noteUnderlineBottom, value); }
        public bool NoteUnderlineLeft { get => _noteUnderlineLeft; set => Set(ref _noteUnderlineLeft, value); }
        public bool NoteUnderlineRight { get => _noteUnderlineRight; set => Set(ref _noteUnderlineRight, value); }
        public bool JoinDimensionCorners { get => _joinDimensionCorners; set => Set(ref _joinDimensionCorners, value); }
    }
}
