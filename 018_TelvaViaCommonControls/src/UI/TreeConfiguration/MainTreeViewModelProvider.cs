using System.Windows;

namespace TelvaVia.CommonControls.UI.TreeConfiguration
{
    /// <summary>Adds the shared pieces of the tree windows' view models.</summary>
    public static class MainTreeViewModelProvider
    {
        public const string PlusMinusTabKey = "PlusMinusTab";

        /// <summary>Gives the window the dictionary of the tabs that can be added and removed (plus/minus tabs).</summary>
        public static void InjectPlusMinusTabDictionary(TreeConfigMainWindow window)
        {
            if (!window.Resources.Contains(PlusMinusTabKey))
            {
                window.Resources.Add(PlusMinusTabKey, new ResourceDictionary());
            }
        }
    }
}
