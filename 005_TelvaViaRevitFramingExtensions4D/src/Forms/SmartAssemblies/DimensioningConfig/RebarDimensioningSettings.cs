namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public class RebarDimensioningSettings : NotifyingSettings
    {
        private bool _distancesBetweenRebars;
        private bool _includeHostElementFaces;
        private bool _putDimensionOnStraigthBarOutsideHostFaces;

        public bool DistancesBetweenRebars { get => _distancesBetweenRebars; set => Set(ref _distancesBetweenRebars, value); }
        public bool IncludeHostElementFaces { get => _includeHostElementFaces; set => Set(ref _includeHostElementFaces, value); }
        public bool PutDimensionOnStraigthBarOutsideHostFaces { get => _putDimensionOnStraigthBarOutsideHostFaces; set => Set(ref _putDimensionOnStraigthBarOutsideHostFaces, value); }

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
}
