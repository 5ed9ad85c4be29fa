// Stand-in for the Revit API (Autodesk.Revit.UI.Selection): the selected ids, and picks answered in
// order from a queue (an empty queue throws OperationCanceledException, as Revit does on Esc).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private readonly Document document;
        private List<ElementId> selected = new List<ElementId>();
        public Selection(Document document) { this.document = document; }

        /// <summary>Stand-in: the answers to PickObject(s) (element ids, or lists of ids) and PickPoint (XYZ), taken in order.</summary>
        public Queue<object> PickAnswers { get; } = new Queue<object>();

        public ICollection<ElementId> GetElementIds() => selected.Where(document.Contains).ToList();
        public void SetElementIds(ICollection<ElementId> ids) { selected = ids.ToList(); }

        private object Next()
        {
            if (PickAnswers.Count == 0) throw new OperationCanceledException();
            return PickAnswers.Dequeue();
        }

        private Reference ToReference(ElementId id, ISelectionFilter filter)
        {
            var e = document.GetElement(id) ?? throw new ArgumentException("The picked element " + id + " is not in the model.");
            // Revit keeps the user from picking an element the filter refuses, but here a refused
            // answer throws ArgumentException.
            if (filter != null && !filter.AllowElement(e)) throw new ArgumentException("The picked element " + id + " is not allowed by the selection filter.");
            var box = e.BoundingBox;
            return new Reference(e) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_NONE, GlobalPoint = box == null ? (e.Location as LocationPoint)?.Point : (box.Min + box.Max) / 2 };
        }
        public Reference PickObject(ObjectType type, string statusPrompt) => PickObject(type, null, statusPrompt);
        /// <summary>
        /// The object type is ignored, so each answer gives an element reference at the box centre,
        /// while Revit gives the face, edge or point the user clicked.
        /// </summary>
        public Reference PickObject(ObjectType type, ISelectionFilter filter, string statusPrompt)
        {
            var answer = Next();
            var id = answer is IEnumerable<ElementId> list ? list.First() : (ElementId)answer;
            return ToReference(id, filter);
        }
        public IList<Reference> PickObjects(ObjectType type, ISelectionFilter filter, string statusPrompt)
        {
            var answer = Next();
            var ids = answer is IEnumerable<ElementId> list ? list : new[] { (ElementId)answer };
            return ids.Select(id => ToReference(id, filter)).ToList();
        }
        public XYZ PickPoint(string statusPrompt) => (XYZ)Next();

        private static readonly ConditionalWeakTable<Document, Selection> ofDocument = new ConditionalWeakTable<Document, Selection>();

        /// <summary>Stand-in: the one selection of the document.</summary>
        public static Selection Of(Document document) =>
            document == null ? new Selection(null) : ofDocument.GetValue(document, d => new Selection(d));
    }
}
