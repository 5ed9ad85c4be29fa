/*
 * Holds a truss panel type in a small settable wrapper, and turns a panel type into a localized
 * caption by looking up its enum member name with "globalCaption" in front.
 */
using System.Windows.Controls;
using Canvas = System.Windows.Controls.Canvas;

namespace TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Panels
{
    public class PanelInfo
    {
        private TrussPanelType _panelType;
        public TrussPanelType PanelType { get => _panelType; set => _panelType = value; }
        public PanelInfo() { }
        public PanelInfo(TrussPanelType panelType)
        {
            _panelType = panelType;
        }
    }

    /// <summary>
    /// Локализованное имя типа панели
    /// </summary>
    public class TrussPanelTypeUtilities
    {
        public static string GetName(TrussPanelType panelType)
        {
            // Enum.GetName returns null for a value with no named member, so the lookup key is
            // then just the prefix.
            string optionStr = System.Enum.GetName(typeof(TrussPanelType), panelType);
            return Tallenex.Mui.Localization.GetString("globalCaption" + optionStr);
        }
    }
}
