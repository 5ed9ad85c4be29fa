namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>A dimension made by the smart dimensions and the rule it was made by.</summary>
    public class DimensionMeasure
    {
        public DimensionMeasure(MeasurementSettingsFromDimensionConfig measurement)
        {
            Measurement = measurement;
        }

        public MeasurementSettingsFromDimensionConfig Measurement { get; }
    }
}
