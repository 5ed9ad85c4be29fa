/*
 * Two values, Left and Right, naming a side to measure on.
 */
namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations
{
    public enum MeasureSide
    {
        Left,
        Right
    }
}
