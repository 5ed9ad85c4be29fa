using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    /// <summary>
    /// An element of the host document or of a linked one, with the document it lives in and the
    /// transform from that document into the host (identity for the host's own elements).
    /// </summary>
    public class ElementOrLinkedElement
    {
        public ElementOrLinkedElement(Element element, Document document, Transform transform = null)
        {
            Element = element;
            Document = document;
            Transform = transform ?? Transform.Identity;
        }

        public Element Element { get; }
        public Document Document { get; }
        public Transform Transform { get; }
    }
}
