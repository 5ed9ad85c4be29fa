// Stand-in for the Revit API (Autodesk.Revit.DB.TextNote and TextNoteOptions): a text note in a view.
namespace Autodesk.Revit.DB
{
    public class TextNote : Element
    {
        public TextNote() { Category = Category.Of(BuiltInCategory.OST_TextNotes); }
        public string Text { get; set; } = "";
        public XYZ Coord { get; set; } = XYZ.Zero;
        public double Width { get; set; }
        /// <summary>
        /// Always 0 here; in Revit the height follows the note's text.
        /// </summary>
        public double Height { get; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; }
        public double Rotation { get; set; }
        public TextNoteType TextNoteType => Document?.GetElement(TypeId) as TextNoteType;

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId) =>
            Create(document, viewId, position, text, new TextNoteOptions(typeId));

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, TextNoteOptions options)
        {
            if (string.IsNullOrEmpty(text)) throw new Autodesk.Revit.Exceptions.ArgumentException("The text of a note can't be empty.");
            var note = new TextNote
            {
                OwnerViewId = viewId, Coord = position, Text = text, TypeId = options.TypeId,
                HorizontalAlignment = options.HorizontalAlignment, Rotation = options.Rotation,
            };
            return document.AddNew(note);
        }
    }
}
