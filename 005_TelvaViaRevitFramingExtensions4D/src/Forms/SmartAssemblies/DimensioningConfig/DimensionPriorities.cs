using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public class DimensionPriorities
    {
        /// <summary>The notes also name the marks of the elements their dimension measures.</summary>
        public bool MarkComments { get; set; }

        /// <summary>Distance (paper feet) a note keeps from the element or dimension corner.</summary>
        public double Offset { get; set; }

        public List<PriorityItemOnOff<DimensionableItemType>> Priority { get; set; } = new List<PriorityItemOnOff<DimensionableItemType>>();
        public NotePositioningSettings NotePositioningSettings { get; set; } = new NotePositioningSettings();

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
}
