namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations
{
    /// <summary>
    /// How an element lies in a view: along the view's normal (Bottom), its right axis (Left) or its
    /// up axis (Front); NotKnown for any other direction.
    /// </summary>
    public enum ElementViewType
    {
        NotKnown,
        Bottom,
        Left,
        Front
    }
}
