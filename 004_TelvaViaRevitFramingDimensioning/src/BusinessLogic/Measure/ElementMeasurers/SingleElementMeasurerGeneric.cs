/*
 * Dimensions one Revit element under a fixed ElementMeasureRule: each Measure call builds a new
 * ElementMeasurerGeneric on the container's UI document, gives its dimensioner the dimension type
 * the repository returns for the rule's type id, and returns the dimensions it creates.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.ElementExtentions;
using TelvaVia.Revit.FramingDimensioning.DataAccess.Repositories;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    public class SingleElementMeasurerGeneric
        : IElementMeasurer<Element>
    {
        DocumentContainer _docH;
        ElementMeasureRule _measurementRule;
        DimensionTypesRepository _dimensionTypeProvider;

        public SingleElementMeasurerGeneric(
            DocumentContainer docH,
            ElementMeasureRule rule,
            DimensionTypesRepository dimensionTypeProvider)
        {
            _docH = docH;
            _measurementRule = rule;
            _dimensionTypeProvider = dimensionTypeProvider;
        }


        public IEnumerable<Dimension> Measure(Element item)
        {
            // Stays null when item is null, so callers get null rather than an empty sequence.
            IList<Dimension> dimensions = null;

            if (item != null)
            {
                dimensions = new ElementMeasurerGeneric(_docH.UiDoc)
                {
                    Dimensioner =
                    {
                        DimensionType =
                           _dimensionTypeProvider.GetDimensionType(_measurementRule.DimensionType.Id)
                    }
                }.MeasureElement(item, _measurementRule);
            }

            return dimensions;
        }
    }
}
