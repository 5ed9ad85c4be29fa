using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Providers
{
    /// <summary>
    /// The direction an element runs in: its location curve from start to end, or a family
    /// instance's hand orientation; null for elements without one. Directions are turned to the
    /// side of the given normal.
    /// </summary>
    public class ElementDirectionProvider : IValueProvider<ElementOrLinkedElement, XYZ>
    {
        private readonly XYZ _normal;

        public ElementDirectionProvider(XYZ normal)
        {
            _normal = normal;
        }

        public XYZ Provide(ElementOrLinkedElement element)
        {
            XYZ direction = null;
            if (element.Element.Location is LocationCurve curve)
            {
                direction = (curve.Curve.GetEndPoint(1) - curve.Curve.GetEndPoint(0)).Normalize();
            }
            else if (element.Element is FamilyInstance instance && element.Element.Location is LocationPoint)
            {
                direction = instance.HandOrientation;
            }
            if (direction == null || direction.IsZeroLength())
            {
                return null;
            }
            direction = element.Transform.OfVector(direction);
            return direction.DotProduct(_normal) < 0 ? direction.Negate() : direction;
        }
    }
}
