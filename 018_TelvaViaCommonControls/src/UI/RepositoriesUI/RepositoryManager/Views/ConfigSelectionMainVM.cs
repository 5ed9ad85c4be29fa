using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelvaVia.CommonControls.UI.RepositoriesUI.RepositoryManager.Views
{
    /// <summary>The configurations to pick from and the picked one, shown in the view's list.</summary>
    public class ConfigSelectionMainVM<T>
    {
        public ConfigSelectionMainVM(ConfigSelectionMainView view)
        {
            View = view;
            view.Load += (s, e) =>
            {
                view.configurations.Items.Clear();
                view.configurations.Items.AddRange(AvailableConfigurations.Cast<object>().ToArray());
                view.configurations.SelectedItem = CurrentConfig;
            };
            view.FormClosed += (s, e) =>
            {
                if (view.DialogResult == DialogResult.OK && view.configurations.SelectedItem is T picked)
                {
                    CurrentConfig = picked;
                }
            };
        }

        public ConfigSelectionMainView View { get; }
        public List<T> AvailableConfigurations { get; set; } = new List<T>();
        public T CurrentConfig { get; set; }
    }
}
