using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>An entry of a list to pick from that also holds the element itself.</summary>
    public class ElementAndIdAndName : ElementIdAndName
    {
        public ElementAndIdAndName(Element element) : base(element.Id, element.Name)
        {
            Element = element;
        }

        public Element Element { get; }
    }
}
