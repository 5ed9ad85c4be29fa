using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The dimensions and notes recorded on a view (its "ViewDimensions" parameter: type:id
    /// pairs), so they are known as the view's own when it is dimensioned again.
    /// </summary>
    public class ViewDimensions
    {
        public const string ParameterName = "ViewDimensions";

        public List<ViewDimensionInstance> DimensionInstances { get; } = new List<ViewDimensionInstance>();

        public static ViewDimensions GetViewDimensions(View view)
        {
            var result = new ViewDimensions();
            var text = view?.LookupParameter(ParameterName)?.AsString();
            foreach (var part in (text ?? "").Split(';'))
            {
                var pair = part.Split(':');
                if (pair.Length == 2 && System.Enum.TryParse(pair[0], out FrameDimensionInstanceType type)
                    && int.TryParse(pair[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int id))
                {
                    var element = view.Document.GetElement(new ElementId(id));
                    if (element != null)
                        result.DimensionInstances.Add(new ViewDimensionInstance(type, element));
                }
            }
            return result;
        }

        /// <summary>Writes the record to the view; false when the view has no such parameter.</summary>
        public bool Persist(View view)
        {
            var parameter = view?.LookupParameter(ParameterName);
            if (parameter == null || parameter.IsReadOnly)
                return false;
            return parameter.Set(string.Join(";", DimensionInstances.Select(x => x.Type + ":" + x.ElementId.IntegerValue.ToString(CultureInfo.InvariantCulture))));
        }
    }
}
