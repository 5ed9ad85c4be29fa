using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>One tag recorded for a view, by its element id.</summary>
    public class ViewTagInstance
    {
        public ViewTagInstance()
        {
        }

        public ViewTagInstance(Element tag)
        {
            TagId = tag.Id.IntegerValue;
        }

        public int TagId { get; set; }

        public ElementId ElementId => new ElementId(TagId);
    }
}
