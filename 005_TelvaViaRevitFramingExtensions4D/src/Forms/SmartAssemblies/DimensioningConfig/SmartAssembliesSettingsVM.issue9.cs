using System.Linq;
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public partial class SmartAssembliesSettingsVM
    {
        private bool _joinSideCutsTogether;

        /// <summary>Cuts on the left and right sides are dimensioned in one chain.</summary>
        public bool JoinSideCutsTogether { get => _joinSideCutsTogether; set => Set(ref _joinSideCutsTogether, value); }

        public OpeningDimensioningSettings OpeningSettings { get; set; } = new OpeningDimensioningSettings();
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
    }
}
