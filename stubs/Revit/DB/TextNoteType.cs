// Stand-in for the Revit API (Autodesk.Revit.DB.TextNoteType): the type of a text note.
namespace Autodesk.Revit.DB
{
    public class TextNoteType : ElementType
    {
        public TextNoteType() { Category = Category.Of(BuiltInCategory.OST_TextNotes); }
    }
}
