namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public class RebarPossitioningSettings : NotifyingSettings
    {
        private RebarDimensionPositioningRules _positioningRule;
        private bool _useMaxDistance;

        public RebarDimensionPositioningRules PositioningRule { get => _positioningRule; set => Set(ref _positioningRule, value); }
        public bool UseMaxDistance { get => _useMaxDistance; set => Set(ref _useMaxDistance, value); }

        private double _maximumHorizontalDistanceToHostElementFaces;
        private double _maximumVerticalDistanceToHostElementFaces;

        /// <summary>With UseMaxDistance, a bar across the view farther than this (feet) from its host's side is left out.</summary>
        public double MaximumHorizontalDistanceToHostElementFaces { get => _maximumHorizontalDistanceToHostElementFaces; set => Set(ref _maximumHorizontalDistanceToHostElementFaces, value); }
        /// <summary>The same for a bar running up the view.</summary>
        public double MaximumVerticalDistanceToHostElementFaces { get => _maximumVerticalDistanceToHostElementFaces; set => Set(ref _maximumVerticalDistanceToHostElementFaces, value); }
    }
}
