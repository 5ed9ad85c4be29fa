namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public partial class DimensionPriorities
    {
        /// <summary>The notes also name the marks of the elements their dimension measures.</summary>
        public bool MarkComments { get; set; }

        /// <summary>Distance (paper feet) a note keeps from the element or dimension corner.</summary>
        public double Offset { get; set; }
    }

    public partial class NotePositioningSettings
    {
        private bool _joinTopRightCorner;
        private bool _joinBottomRightCorner;

        /// <summary>With corners joined, top notes start from the outermost dimension row, not the element.</summary>
        public bool JoinTopRightCorner { get => _joinTopRightCorner; set => Set(ref _joinTopRightCorner, value); }
        /// <summary>With corners joined, bottom notes start from the outermost dimension row, not the element.</summary>
        public bool JoinBottomRightCorner { get => _joinBottomRightCorner; set => Set(ref _joinBottomRightCorner, value); }
    }
}
