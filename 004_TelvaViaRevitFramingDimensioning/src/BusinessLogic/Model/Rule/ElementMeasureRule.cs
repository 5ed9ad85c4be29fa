namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// How one element is measured: whether it is, where its dimension lines go and with which
    /// dimension type.
    /// </summary>
    public class ElementMeasureRule : MeasurementDetailsBase
    {
    }
}
