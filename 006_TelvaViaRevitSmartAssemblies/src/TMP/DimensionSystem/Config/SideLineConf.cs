using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config
{
    /// <summary>
    /// Picks the frame line of a side: chains of cuts on the first line's side go on the first
    /// line, all others on the second.
    /// </summary>
    public class SideLineConf
    {
        public SideLineConf(PositionType first, PositionType second)
        {
            First = first;
            Second = second;
        }

        public PositionType First { get; }
        public PositionType Second { get; }

        public PositionType PickTopOrBottomLeftOrRight(PositionType position)
        {
            return (position & First) != 0 ? First : Second;
        }
    }
}
