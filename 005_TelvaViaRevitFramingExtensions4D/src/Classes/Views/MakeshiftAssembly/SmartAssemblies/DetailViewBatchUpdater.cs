using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.SmartAssemblies
{
    /// <summary>
    /// Makes or renews the detail views of assemblies: one section view per assembly, named after
    /// it (numbered where a copy of the assembly took the name) and marked with its host assembly.
    /// </summary>
    public class DetailViewBatchUpdater
    {
        private readonly Document _document;

        public DetailViewBatchUpdater(Document document)
        {
            _document = document;
        }

        public Result CreateUpdateDetailViews(List<AssemblyInstance> assemblies, Transaction transaction, bool allAssembliesInProject)
        {
            if (assemblies == null || assemblies.Count == 0)
            {
                TaskDialog.Show("Detail Views", allAssembliesInProject ? "The project has no assemblies." : "No assembly is selected.");
                return Result.Cancelled;
            }
            foreach (AssemblyInstance assembly in assemblies)
            {
                View view = new FilteredElementCollector(_document).OfClass(typeof(View)).Cast<View>().FirstOrDefault(v => DetailViewMakeshiftAssemblyPurger.GetHost(v) == assembly.UniqueId)
                    ?? ViewSection.CreateSection(_document, AssemblyCreator.SectionViewFamilyTypeId(_document), assembly.get_BoundingBox(null));
                view.Name = FreeName(view, assembly.Name + " - Detail");
                AssemblyPersistance.Persist(view, assembly.UniqueId, DetailViewMakeshiftAssemblyPurger.HostFieldName);
                view.CropBox = assembly.get_BoundingBox(null);
            }
            return Result.Succeeded;
        }

        /// <summary>The name, or the name and the first number from 2 on that makes it one no other view has
        /// (an assembly and its copies share their name, and Revit refuses a view name that is taken).</summary>
        private string FreeName(View view, string name)
        {
            var taken = new HashSet<string>(new FilteredElementCollector(_document).OfClass(typeof(View)).Cast<View>().Where(v => v.Id != view.Id).Select(v => v.Name));
            string free = name;
            for (int i = 2; taken.Contains(free); i++)
                free = name + " (" + i + ")";
            return free;
        }
    }
}
