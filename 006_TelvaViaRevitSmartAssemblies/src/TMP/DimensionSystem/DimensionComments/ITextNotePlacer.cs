using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments
{
    /// <summary>
    /// Places the text notes (dimension comments) of one kind of dimensions and returns what their
    /// underlines need.
    /// </summary>
    public interface ITextNotePlacer
    {
        List<TextNoteExtendedInfo> CreateTextNotes(List<DimensionInfo> all, DimensioningType dimType, DimensionableItemType priorityType);
    }
}
