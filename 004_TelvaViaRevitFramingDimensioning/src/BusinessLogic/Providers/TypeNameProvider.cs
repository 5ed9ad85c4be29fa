/*
 * Gives the name of an element's type, as an object.
 */
using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Providers
{
    /// <summary>The name of an element's type.</summary>
    public class TypeNameProvider : IValueProvider<Element, object>
    {
        public object Provide(Element element)
        {
            // Null when the element, its document or its type is missing.
            return element?.Document?.GetElement(element.GetTypeId())?.Name;
        }
    }
}
