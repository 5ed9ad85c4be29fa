/*
 * Names a horizontal direction, either Left or Right.
 */
namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations
{
    public enum HorizontalDirection
    {
        Left,
        Right
    }
}
