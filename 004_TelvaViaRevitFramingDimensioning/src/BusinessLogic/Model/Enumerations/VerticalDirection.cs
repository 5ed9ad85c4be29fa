/*
 * Names a vertical direction, either Top or Bottom.
 */
namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations
{
    public enum VerticalDirection
    {
        Top,
        Bottom
    }
}
