using Autodesk.Revit.DB;

namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>Where and how a text note is created: its point, text, alignment and rotation (radians).</summary>
    public class TextNoteCreationData
    {
        public XYZ Possition { get; set; }
        public string Text { get; set; }
        public TextAlignFlags Alignment { get; set; }
        public double Rotation { get; set; }
    }
}
