// Stand-in for the Revit API (Autodesk.Revit.UI.Selection): the selection belongs to the document's
// window, so every UIDocument of one document shares it.
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public partial class Selection
    {
        private static readonly ConditionalWeakTable<Document, Selection> ofDocument = new ConditionalWeakTable<Document, Selection>();

        /// <summary>Stand-in: the one selection of the document.</summary>
        public static Selection Of(Document document) =>
            document == null ? new Selection(null) : ofDocument.GetValue(document, d => new Selection(d));
    }
}
