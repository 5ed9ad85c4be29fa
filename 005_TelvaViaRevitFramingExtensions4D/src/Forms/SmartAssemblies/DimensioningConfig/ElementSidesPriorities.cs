using System.Linq;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.WPFStyles.ObservableCollections;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// The sides of an element whose faces are dimensioned, each switched on or off in the list.
    /// </summary>
    public class ElementSidesPriorities
    {
        public ObservableCollectionEx<PriorityItemOnOff<ElementSide>> Priorities { get; set; } =
            new ObservableCollectionEx<PriorityItemOnOff<ElementSide>>();

        public bool Front() => IsOn(ElementSide.Front);
        public bool Side() => IsOn(ElementSide.Side);
        public bool Back() => IsOn(ElementSide.Back);
        public bool Top() => IsOn(ElementSide.Top);
        public bool Bottom() => IsOn(ElementSide.Bottom);

        private bool IsOn(ElementSide side)
        {
            return Priorities.Any(p => p.Item == side && p.IsSelected);
        }
    }
}
