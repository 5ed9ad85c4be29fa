/*
 * Gives the Smart Assemblies commands their Revit selection filters: one private filter class,
 * switched by a flag, decides for each element whether it may be picked and refuses every pick by
 * reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.CompositionRoot
{
    /// <summary>The selection filters of the Smart Assemblies commands.</summary>
    public static class SmartAssembliesServiceLocator
    {
        /// <summary>Picks assemblies only.</summary>
        public static ISelectionFilter GetCreateAssembliesSelectionFilter()
        {
            // With false, only AssemblyInstance elements pass.
            return new AssemblySelectionFilter(false);
        }

        /// <summary>Picks assemblies and the members of assemblies.</summary>
        public static ISelectionFilter GetUpdateAssembliesSelectionFilter()
        {
            // With true, an element that belongs to an assembly also passes.
            return new AssemblySelectionFilter(true);
        }

        private class AssemblySelectionFilter : ISelectionFilter
        {
            private readonly bool _allowMembers;

            public AssemblySelectionFilter(bool allowMembers)
            {
                _allowMembers = allowMembers;
            }

            public bool AllowElement(Element elem)
            {
                // An element in no assembly has InvalidElementId here, so a loose stud is refused
                // even with _allowMembers true.
                return elem is AssemblyInstance || (_allowMembers && elem.AssemblyInstanceId != ElementId.InvalidElementId);
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                // Faces, edges and points cannot be picked, only whole elements.
                return false;
            }
        }
    }
}
