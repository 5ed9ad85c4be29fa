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
}
