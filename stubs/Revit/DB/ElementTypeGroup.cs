// Stand-in for the Revit API: ElementTypeGroup and Document.GetDefaultElementTypeId (the type Revit uses
// for new elements of a group: here the first type of the group's class in the document).
namespace Autodesk.Revit.DB
{
    public enum ElementTypeGroup
    {
        LinearDimensionType,
        TextNoteType
    }
}
