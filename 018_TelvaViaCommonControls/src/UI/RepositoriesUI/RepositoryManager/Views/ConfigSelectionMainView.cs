using System.Windows;
using System.Windows.Controls;

namespace TelvaVia.CommonControls.UI.RepositoriesUI.RepositoryManager.Views
{
    /// <summary>A dialog to pick one configuration out of a list (bound to ConfigSelectionMainVM).</summary>
    public class ConfigSelectionMainView : Window
    {
        public ComboBox configurations = new ComboBox();

        public ConfigSelectionMainView()
        {
            Content = configurations;
        }
    }
}
