using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config
{
    /// <summary>
    /// The dimensioning configuration in use: the settings of the current view's dimensioning
    /// template, and which frame line (top or bottom, left or right) each side's chains go on.
    /// </summary>
    public class MainConfig
    {
        public SmartAssembliesSettingsVM Settings { get; set; } = new SmartAssembliesSettingsVM();
        public SideLineConf TopOrBottomConf { get; set; } = new SideLineConf(PositionType.Top, PositionType.Bottom);
        public SideLineConf LeftOrRightConf { get; set; } = new SideLineConf(PositionType.Left, PositionType.Right);

        public static MainConfig GetConfig()
        {
            return new MainConfig();
        }
    }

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
