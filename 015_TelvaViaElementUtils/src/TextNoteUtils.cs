using System.Drawing;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class TextNoteUtils
    {
        /// <summary>Notes are made with TextNote.Create (Revit 2016 on): they size themselves, so their width is not set.</summary>
        public static bool InsertTextNotesBy2016Methods = true;

        /// <summary>A note with the text at the point in the view, aligned as asked and turned by angle (radians).</summary>
        public static Autodesk.Revit.DB.TextNote NewTextNote(Document doc, View view, XYZ point, TextAlignFlags align, string text, TextNoteType type, double angle)
        {
            var options = new TextNoteOptions(type?.Id ?? ElementId.InvalidElementId)
            {
                HorizontalAlignment = align.HasFlag(TextAlignFlags.TEF_ALIGN_CENTER) ? HorizontalTextAlignment.Center
                    : align.HasFlag(TextAlignFlags.TEF_ALIGN_RIGHT) ? HorizontalTextAlignment.Right : HorizontalTextAlignment.Left,
                Rotation = angle,
            };
            return Autodesk.Revit.DB.TextNote.Create(doc, view.Id, point, text, options);
        }

        /// <summary>The font of the note type ("Text Font", "Text Size" in feet, shown in points); Arial 2.5 mm when unset.</summary>
        public static Font GetFont(TextNoteType type)
        {
            string name = type?.LookupParameter("Text Font")?.AsString();
            double size = type?.LookupParameter("Text Size")?.AsDouble() ?? 0;
            if (size <= 0)
                size = 2.5 / 304.8;
            return new Font(string.IsNullOrEmpty(name) ? "Arial" : name, (float)(size * 12 * 72), GraphicsUnit.Point);
        }

        /// <summary>The size the text takes written in the font (pixels at 96 dpi).</summary>
        public static SizeF GetTextWidth(Font font, string text)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                return g.MeasureString(text ?? "", font);
            }
        }
    }
}
