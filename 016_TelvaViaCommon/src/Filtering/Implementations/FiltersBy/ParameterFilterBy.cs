using Autodesk.Revit.DB;
using TelvaVia.Common.Filtering.Interfaces;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Common.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// Filters elements by a parameter, of the element itself or of its type; the value is the
    /// parameter's value as text, unless another ValueProvider is set.
    /// </summary>
    public class ParameterFilterBy : IFilterBy<Element, Parameter, object>, IValueProvider<Element, object>
    {
        private IValueProvider<Element, object> _valueProvider;

        public ParameterFilterBy(string guid, string name, BuiltInParameter builtInParameter, bool isTypeParameter)
        {
            Guid = guid;
            Name = name;
            BuiltInParameter = builtInParameter;
            IsTypeParameter = isTypeParameter;
        }

        public string Guid { get; }
        public string Name { get; }
        public BuiltInParameter BuiltInParameter { get; }
        public bool IsTypeParameter { get; }

        public IValueProvider<Element, object> ValueProvider
        {
            get { return _valueProvider ?? this; }
            set { _valueProvider = value; }
        }

        public object Provide(Element element)
        {
            var owner = IsTypeParameter ? element?.Document?.GetElement(element.GetTypeId()) : element;
            var parameter = owner == null ? null
                : BuiltInParameter != BuiltInParameter.INVALID ? owner.get_Parameter(BuiltInParameter) : owner.LookupParameter(Name);
            if (parameter == null || !parameter.HasValue)
            {
                return null;
            }
            switch (parameter.StorageType)
            {
                case StorageType.String:
                    return parameter.AsString();
                case StorageType.ElementId:
                    return parameter.AsElementId().IntegerValue.ToString();
                default:
                    return parameter.AsValueString();
            }
        }
    }
}
