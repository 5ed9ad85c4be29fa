namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>How the rebars of an assembly are dimensioned, per kind of bar view.</summary>
    public class AllowRebars : IUseSmartDimensionsSettings
    {
        public RebarDimensioningSettings ParallelToViewPlane { get; set; } = new RebarDimensioningSettings();
        public RebarDimensioningSettings PerpendicularToViewPlane { get; set; } = new RebarDimensioningSettings();
        public RebarDimensioningSettings ParallelBarSetsInView { get; set; } = new RebarDimensioningSettings();
        public RebarDimensioningSettings SingleBarInView { get; set; } = new RebarDimensioningSettings();
        public RebarPossitioningSettings CommonDimensioningInView { get; set; } = new RebarPossitioningSettings();

        private bool _useSmartDimensionCofiguration;

        /// <summary>Rebars are dimensioned by the smart dimensions configuration instead of the rebar rows.</summary>
        public bool UseSmartDimensionCofiguration { get => _useSmartDimensionCofiguration; set => _useSmartDimensionCofiguration = value; }

        /// <summary>Which kinds of reinforcement are dimensioned.</summary>
        public RebarTypeFilter DimensionReinforcementCategoriesAndTypes { get; set; } = new RebarTypeFilter();
    }
}
