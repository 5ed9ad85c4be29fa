using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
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
                // an assembly and its copies share their name: a copy's view takes the name with a number, as assembly views do
                new ViewConfigItem().SetViewName(view, assembly.Name + " - Detail", "", true);
                AssemblyPersistance.Persist(view, assembly.UniqueId, DetailViewMakeshiftAssemblyPurger.HostFieldName);
                view.CropBox = assembly.get_BoundingBox(null);
            }
            return Result.Succeeded;
        }
    }
}
