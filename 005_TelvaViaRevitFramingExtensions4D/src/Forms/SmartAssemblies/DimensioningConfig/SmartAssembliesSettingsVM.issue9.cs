using System.Collections.Generic;
using System.Linq;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public partial class SmartAssembliesSettingsVM
    {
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

    /// <summary>Where the total height dimension of an assembly view stands.</summary>
    public enum TotalDimensionPositioningRule
    {
        OnLeftSide,
        OnRightSide,
        PositionAboveAssembly
    }

    /// <summary>Settings that may hand their dimensioning to the smart dimensions configuration.</summary>
    public interface IUseSmartDimensionsSettings
    {
        bool UseSmartDimensionCofiguration { get; set; }
    }

    public class SmartDimensionSettings : NotifyingSettings, IUseSmartDimensionsSettings
    {
        private bool _useSmartDimensionCofiguration;

        public bool UseSmartDimensionCofiguration { get => _useSmartDimensionCofiguration; set => Set(ref _useSmartDimensionCofiguration, value); }
    }

    public partial class AllowRebars : IUseSmartDimensionsSettings
    {
        private bool _useSmartDimensionCofiguration;

        /// <summary>Rebars are dimensioned by the smart dimensions configuration instead of the rebar rows.</summary>
        public bool UseSmartDimensionCofiguration { get => _useSmartDimensionCofiguration; set => _useSmartDimensionCofiguration = value; }
    }

    public partial class SplitOnEqualitySettings
    {
        private int _minimumNumberOfEqualSegmentsToSplit = 2;
        private bool _useEqualityFormula;

        /// <summary>A run of equal segments shorter than this stays in the dimension it is in.</summary>
        public int MinimumNumberOfEqualSegmentsToSplit { get => _minimumNumberOfEqualSegmentsToSplit; set => Set(ref _minimumNumberOfEqualSegmentsToSplit, value); }
        /// <summary>Equal segments are shown as "EQ" instead of being split off.</summary>
        public bool UseEqualityFormula { get => _useEqualityFormula; set => Set(ref _useEqualityFormula, value); }
    }

    /// <summary>Which chains openings and holes get.</summary>
    public class OpeningDimensioningSettings : NotifyingSettings
    {
        private bool _createHorizontalOpeningDimensions = true;
        private bool _createVerticalOpeningDimensions = true;

        public bool CreateHorizontalOpeningDimensions { get => _createHorizontalOpeningDimensions; set => Set(ref _createHorizontalOpeningDimensions, value); }
        public bool CreateVerticalOpeningDimensions { get => _createVerticalOpeningDimensions; set => Set(ref _createVerticalOpeningDimensions, value); }
    }

    public partial class AllowRebars
    {
        /// <summary>Which kinds of reinforcement are dimensioned.</summary>
        public RebarTypeFilter DimensionReinforcementCategoriesAndTypes { get; set; } = new RebarTypeFilter();
    }

    public partial class RebarDimensioningSettings
    {
        private bool _horizontal = true;
        private bool _vertical = true;
        private bool _diagonal = true;
        private double _distanceFromElementFactor = 1;

        /// <summary>Bars running across the view are dimensioned.</summary>
        public bool Horizontal { get => _horizontal; set => Set(ref _horizontal, value); }
        /// <summary>Bars running up the view are dimensioned.</summary>
        public bool Vertical { get => _vertical; set => Set(ref _vertical, value); }
        /// <summary>Bars slanted in the view are dimensioned.</summary>
        public bool Diagonal { get => _diagonal; set => Set(ref _diagonal, value); }
        /// <summary>How far from the element, in steps of the view's dimension distance, the notes and dimensions go.</summary>
        public double DistanceFromElementFactor { get => _distanceFromElementFactor; set => Set(ref _distanceFromElementFactor, value); }
    }

    public partial class RebarPossitioningSettings
    {
        private double _maximumHorizontalDistanceToHostElementFaces;
        private double _maximumVerticalDistanceToHostElementFaces;

        /// <summary>With UseMaxDistance, a bar across the view farther than this (feet) from its host's side is left out.</summary>
        public double MaximumHorizontalDistanceToHostElementFaces { get => _maximumHorizontalDistanceToHostElementFaces; set => Set(ref _maximumHorizontalDistanceToHostElementFaces, value); }
        /// <summary>The same for a bar running up the view.</summary>
        public double MaximumVerticalDistanceToHostElementFaces { get => _maximumVerticalDistanceToHostElementFaces; set => Set(ref _maximumVerticalDistanceToHostElementFaces, value); }
    }

    /// <summary>The kinds of reinforcement that are dimensioned.</summary>
    public class RebarTypeFilter : NotifyingSettings
    {
        private bool _structuralRebarStandart = true;
        private bool _structuralRebarStirrupTie = true;
        private bool _structuralAreaReinforcement = true;
        private bool _structuralPathReinforcement = true;

        public bool StructuralRebarStandart { get => _structuralRebarStandart; set => Set(ref _structuralRebarStandart, value); }
        public bool StructuralRebarStirrupTie { get => _structuralRebarStirrupTie; set => Set(ref _structuralRebarStirrupTie, value); }
        public bool StructuralAreaReinforcement { get => _structuralAreaReinforcement; set => Set(ref _structuralAreaReinforcement, value); }
        public bool StructuralPathReinforcement { get => _structuralPathReinforcement; set => Set(ref _structuralPathReinforcement, value); }
    }

    public partial class DimensionPriorities
    {
        /// <summary>The text note type the notes written beside dimensions (rebar segment lengths) use.</summary>
        public SavedElementType DimensionTextNoteType { get; set; } = new SavedElementType();

        /// <summary>Where the notes describing the dimensions go (none: no notes and no underlines).</summary>
        public TelvaVia.WorkshopDrawings.TextNote.TextNotePosition TextNotePositionType { get; set; } = TelvaVia.WorkshopDrawings.TextNote.TextNotePosition.Inline;

        /// <summary>The kinds of items in the order they are dimensioned.</summary>
        public List<PriorityItemOnOff<DimensionableItemType>> GetPriority()
        {
            return Priority;
        }
    }

    /// <summary>A Revit element type chosen in the settings, kept by its name.</summary>
    public class SavedElementType
    {
        public string Name { get; set; } = "";

        /// <summary>The type of class T named so in the document; null when there is none.</summary>
        public T GetSavedType<T>(Autodesk.Revit.DB.Document doc) where T : Autodesk.Revit.DB.Element
        {
            return new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault(x => x.Name == Name);
        }

        /// <summary>The dimension type named so; the document's first dimension type when there is none.</summary>
        public Autodesk.Revit.DB.DimensionType GetDimensionType(Autodesk.Revit.DB.Document doc)
        {
            return GetSavedType<Autodesk.Revit.DB.DimensionType>(doc)
                ?? new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.DimensionType)).Cast<Autodesk.Revit.DB.DimensionType>().FirstOrDefault();
        }
    }
}

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public partial class NotePositioningSettings
    {
        public TextNotePositionSetings TextNotePositionSetings { get; set; } = new TextNotePositionSetings();
    }

    /// <summary>How the notes of the smart dimensions are placed.</summary>
    public class TextNotePositionSetings : NotifyingSettings
    {
        private TextNotePlacementMode _textNotePlacementMode;

        public TextNotePlacementMode TextNotePlacementMode { get => _textNotePlacementMode; set => Set(ref _textNotePlacementMode, value); }
    }

    public enum TextNotePlacementMode
    {
        /// <summary>As the assembly's own rows place theirs (counterclockwise of the dimension).</summary>
        DefaultSmartAssemblies,
        /// <summary>On the side of the dimension away from the element.</summary>
        OutsideOfElement
    }

    public static class TextNotePlacementModeExtensions
    {
        public static bool IsDefaultSmartAssemblies(this TextNotePlacementMode mode)
        {
            return mode == TextNotePlacementMode.DefaultSmartAssemblies;
        }
    }
}
