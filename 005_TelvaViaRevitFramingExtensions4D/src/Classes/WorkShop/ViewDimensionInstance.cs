using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>A dimension (or text note) the dimensioning placed in a view.</summary>
    public class ViewDimensionInstance
    {
        public ViewDimensionInstance(FrameDimensionInstanceType type, Element element)
        {
            Type = type;
            ElementId = element?.Id ?? ElementId.InvalidElementId;
        }

        public FrameDimensionInstanceType Type { get; }
        public ElementId ElementId { get; }
    }
}
