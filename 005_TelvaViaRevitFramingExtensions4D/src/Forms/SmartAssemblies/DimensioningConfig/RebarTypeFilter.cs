/*
 * Four switches, one per reinforcement kind, all starting on so a new filter lets every kind
 * through. Each setter goes through Set, which raises PropertyChanged only on a changed value.
 * AllowRebars creates one as its DimensionReinforcementCategoriesAndTypes.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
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
}
