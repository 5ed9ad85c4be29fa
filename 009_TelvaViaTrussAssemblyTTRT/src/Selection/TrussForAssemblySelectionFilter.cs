using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.Truss.AssemblyTT.RT.Selection
{
    /// <summary>
    /// Lets through trusses (elements of the Structural Trusses category) that are in no assembly
    /// yet, so each can become an assembly of its own.
    /// </summary>
    public class TrussForAssemblySelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem != null && elem.Category != null
                && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralTruss
                && elem.AssemblyInstanceId == ElementId.InvalidElementId;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
