/*
 * Gathers the distinct names of shared parameters carried by the instance and type elements of a
 * document, which it asks its provider for.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders
{
    /// <summary>The names of the shared parameters the elements of the provided document carry.</summary>
    public class DocumentSharedParameterProvider : IValueProvider<HashSet<string>>
    {
        private readonly IValueProvider<Document> _documentProvider;

        public DocumentSharedParameterProvider(IValueProvider<Document> documentProvider)
        {
            _documentProvider = documentProvider;
        }

        public HashSet<string> Provide()
        {
            // The document is fetched on each call, so the set follows whatever document the
            // provider gives at that moment.
            Document document = _documentProvider.Provide();
            // The two collectors are united so that types count as well as instances, and the
            // HashSet keeps each name once.
            return new HashSet<string>(new FilteredElementCollector(document).WhereElementIsNotElementType()
                .UnionWith(new FilteredElementCollector(document).WhereElementIsElementType())
                .SelectMany(e => e.Parameters)
                .Where(p => p.IsShared)
                .Select(p => p.Definition.Name));
        }
    }
}
