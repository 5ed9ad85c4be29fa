using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure
{
    /// <summary>
    /// Creates the dimension of a measurement in a view, with its dimension type when one is set and
    /// the document's default type otherwise.
    /// </summary>
    public class Dimensioner
    {
        private readonly Document _doc;

        public DimensionType DimensionType { get; set; }

        public Dimensioner(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// The new dimension along the measurement's line through its references; null when the
        /// measurement has fewer than two references, as nothing can be measured then.
        /// </summary>
        public Dimension Dimension(View view, MeasurementBase measurement)
        {
            if (measurement?.MeasureLine == null || measurement.References.Size < 2)
            {
                return null;
            }

            return DimensionType == null
                ? _doc.Create.NewDimension(view, measurement.MeasureLine, measurement.References)
                : _doc.Create.NewDimension(view, measurement.MeasureLine, measurement.References, DimensionType);
        }
    }
}
