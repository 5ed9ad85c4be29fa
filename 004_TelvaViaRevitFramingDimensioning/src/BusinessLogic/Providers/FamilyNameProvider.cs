/*
 * Gives the family name of an element's type.
 */
using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Providers
{
    /// <summary>The family name of an element's type.</summary>
    public class FamilyNameProvider : IValueProvider<Element, object>
    {
        public object Provide(Element element)
        {
            // Null when the element or its document is null, or the type id leads to no
            // ElementType.
            return (element?.Document?.GetElement(element.GetTypeId()) as ElementType)?.FamilyName;
        }
    }
}
