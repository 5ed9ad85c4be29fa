namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Whether equal dimension segments are joined into one ("n x a").</summary>
    public class SplitOnEqualitySettings : NotifyingSettings
    {
        private bool _splitDimensionsOnEquality;
        private bool _splitOnEquality;
        private bool _splitEqAllObjects;

        public bool SplitDimensionsOnEquality { get => _splitDimensionsOnEquality; set => Set(ref _splitDimensionsOnEquality, value); }
        public bool SplitOnEquality { get => _splitOnEquality; set => Set(ref _splitOnEquality, value); }
        public bool SplitEqAllObjects { get => _splitEqAllObjects; set => Set(ref _splitEqAllObjects, value); }

        private int _minimumNumberOfEqualSegmentsToSplit = 2;
        private bool _useEqualityFormula;

        /// <summary>A run of equal segments shorter than this stays in the dimension it is in.</summary>
        public int MinimumNumberOfEqualSegmentsToSplit { get => _minimumNumberOfEqualSegmentsToSplit; set => Set(ref _minimumNumberOfEqualSegmentsToSplit, value); }
        /// <summary>Equal segments are shown as "EQ" instead of being split off.</summary>
        public bool UseEqualityFormula { get => _useEqualityFormula; set => Set(ref _useEqualityFormula, value); }
    }
}
