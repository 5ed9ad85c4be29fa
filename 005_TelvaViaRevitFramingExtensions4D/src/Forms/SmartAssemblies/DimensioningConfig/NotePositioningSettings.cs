/*
 * Note and underline options for dimension notes. Every flag starts off and goes through Set, so
 * PropertyChanged is raised only on a real change. TextNotePositionSetings is a nested object that
 * this class does not listen to, so its own changes are not passed on.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public class NotePositioningSettings : NotifyingSettings
    {
        private bool _joinTopRightCorner;
        private bool _joinBottomRightCorner;

        /// <summary>With corners joined, top notes start from the outermost dimension row, not the element.</summary>
        public bool JoinTopRightCorner { get => _joinTopRightCorner; set => Set(ref _joinTopRightCorner, value); }
        /// <summary>With corners joined, bottom notes start from the outermost dimension row, not the element.</summary>
        public bool JoinBottomRightCorner { get => _joinBottomRightCorner; set => Set(ref _joinBottomRightCorner, value); }

        /// <summary>
        /// These six flags change only through Set, so writing an unchanged value back raises
        /// nothing.
        /// </summary>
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

        /// <summary>
        /// Created with the object, so readers need no null check; assigning a new object through
        /// this setter raises no PropertyChanged, since it bypasses Set.
        /// </summary>
        public TextNotePositionSetings TextNotePositionSetings { get; set; } = new TextNotePositionSetings();
    }
}
