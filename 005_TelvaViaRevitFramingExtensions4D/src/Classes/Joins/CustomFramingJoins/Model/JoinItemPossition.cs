/*
 * The three placements a join member's definition can take.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    public enum JoinItemPossition
    {
        Start,
        Center,
        End
    }
}
