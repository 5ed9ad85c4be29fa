/*
 * Builds a map from category id to the parameters that can be filtered by for that category, once,
 * in the constructor. The names come from the parameters of the category's elements and of their
 * types. Each name gets a Guid that marks whether it is shared and whether it comes from instance
 * or type. Create links it to a shared-parameter provider over the same document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Implementations.FiltersBy;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Common.ValueProviders.Implementations;

namespace TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders
{
    /// <summary>
    /// Reads, per category of the document's elements, the parameters of the elements and of their
    /// types that can be filtered by; Guids read "Shared_Instance_name", "Instance_name",
    /// "Type_name" and so on.
    /// </summary>
    public class SmartDimensionsAvailableParametersProvider : ISmartDimensionsAvailableParameterFilters
    {
        public SmartDimensionsAvailableParametersProvider(Document doc, DocumentSharedParameterProvider sharedParameterProvider)
        {
            // The shared names are read once and reused for every category.
            var shared = sharedParameterProvider.Provide();
            CachedParametersByCategory = new Dictionary<int, List<IFilterBy<Element, Parameter, object>>>();
            // Elements with no category are skipped, and the rest are grouped by category id.
            foreach (var byCategory in new FilteredElementCollector(doc).WhereElementIsNotElementType().Where(e => e.Category != null).GroupBy(e => e.Category.Id.IntegerValue))
            {
                var filters = new List<IFilterBy<Element, Parameter, object>>();
                // Instance filters go in first, then type filters; a type reached through many
                // elements adds its names only once, because the names are made distinct.
                AddFilters(filters, byCategory.SelectMany(e => e.Parameters), shared, false);
                AddFilters(filters, byCategory.Select(e => doc.GetElement(e.GetTypeId())).Where(t => t != null).SelectMany(t => t.Parameters), shared, true);
                CachedParametersByCategory[byCategory.Key] = filters;
            }
        }

        public Dictionary<int, List<IFilterBy<Element, Parameter, object>>> CachedParametersByCategory { get; }

        public static SmartDimensionsAvailableParametersProvider Create(Document doc)
        {
            return new SmartDimensionsAvailableParametersProvider(doc, new DocumentSharedParameterProvider(new QuickProvider<Document>(doc)));
        }

        private static void AddFilters(List<IFilterBy<Element, Parameter, object>> filters, IEnumerable<Parameter> parameters, HashSet<string> shared, bool isType)
        {
            foreach (var name in parameters.Select(p => p.Definition.Name).Distinct().OrderBy(n => n))
            {
                // For example, a shared type parameter named Length gets the Guid
                // "Shared_Type_Length", and an unshared instance one gets "Instance_Length".
                var guid = (shared.Contains(name) ? "Shared_" : "") + (isType ? "Type_" : "Instance_") + name;
                // A Guid already in the list is not added again.
                if (!filters.Any(x => x.Guid == guid))
                {
                    filters.Add(new ParameterFilterBy(guid, name, BuiltInParameter.INVALID, isType));
                }
            }
        }
    }
}
