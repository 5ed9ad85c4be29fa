using System.Windows;

namespace TelvaVia.CommonControls.UI.TreeConfiguration
{
    /// <summary>Sets up a configuration tree window's resources.</summary>
    public static class TreeConfigWindowHelper
    {
        public const string TemplatesKey = "TreeConfigTemplates";

        /// <summary>Gives the window an empty resource dictionary under TemplatesKey.</summary>
        public static void SetTemplateDictionaries(TreeConfigMainWindow window)
        {
            if (!window.Resources.Contains(TemplatesKey))
            {
                window.Resources.Add(TemplatesKey, new ResourceDictionary());
            }
        }
    }
}
