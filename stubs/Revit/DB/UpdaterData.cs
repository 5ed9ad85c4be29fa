// Stand-in for the Revit API (Autodesk.Revit.DB.UpdaterData): what an updater's Execute is told, the
// document and the ids of the elements added in the committing transaction that passed its trigger.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class UpdaterData
    {
        private readonly Document document;
        private readonly ICollection<ElementId> added;
        public UpdaterData(Document document, ICollection<ElementId> added) { this.document = document; this.added = added; }
        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => added;
    }
}
