// Stand-in for the Revit API: ElementTypeGroup and Document.GetDefaultElementTypeId (the type Revit uses
// for new elements of a group: here the first type of the group's class in the document).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ElementTypeGroup
    {
        LinearDimensionType,
        TextNoteType
    }

    public partial class Document
    {
        public ElementId GetDefaultElementTypeId(ElementTypeGroup group)
        {
            System.Type type = group == ElementTypeGroup.LinearDimensionType ? typeof(DimensionType) : typeof(TextNoteType);
            return new FilteredElementCollector(this).OfClass(type).FirstElementId() ?? ElementId.InvalidElementId;
        }
    }
}
