using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using TelvaVia.ElementUtils;

namespace TelvaVia.Truss.AssemblyTT.RT.Selection
{
    /// <summary>
    /// The truss assemblies to work on: those selected, or else those the user picks.
    /// </summary>
    public static class TrussAssemblySelectionmanager
    {
        /// <summary>Never null; empty when nothing is selected and the pick is cancelled.</summary>
        public static List<AssemblyInstance> GetSelectedOrPrompt(UIDocument uiDoc)
        {
            return SelectionUtils.GetSelectedElementsOrPrompt(uiDoc, new TrussAssemblySelectionFilter(), "Pick Truss Assembly")
                .OfType<AssemblyInstance>()
                .ToList();
        }

        /// <summary>Assemblies that hold a truss.</summary>
        private class TrussAssemblySelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element elem)
            {
                return elem is AssemblyInstance assembly
                    && assembly.GetMemberIds().Select(assembly.Document.GetElement)
                        .Any(e => e?.Category != null && e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralTruss);
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }
    }
}
