namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.Enums
{
    /// <summary>
    /// How a measurement runs in its view: along the view's right direction, along its up direction, or
    /// along a sloped framing member.
    /// </summary>
    public enum MeasurementCategory
    {
        Horizontal,
        Vertical,
        Sloped
    }
}
