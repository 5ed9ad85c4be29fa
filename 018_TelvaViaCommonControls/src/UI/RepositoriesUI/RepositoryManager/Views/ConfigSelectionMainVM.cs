using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;

namespace TelvaVia.CommonControls.UI.RepositoriesUI.RepositoryManager.Views
{
    /// <summary>The configurations to pick from and the picked one.</summary>
    public class ConfigSelectionMainVM<T>
    {
        public ConfigSelectionMainVM(ConfigSelectionMainView view)
        {
            View = view;
            BindingOperations.SetBinding(view.configurations, ItemsControl.ItemsSourceProperty, new Binding(nameof(AvailableConfigurations)));
            BindingOperations.SetBinding(view.configurations, System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
                new Binding(nameof(CurrentConfig)) { Mode = BindingMode.TwoWay });
        }

        public ConfigSelectionMainView View { get; }
        public List<T> AvailableConfigurations { get; set; } = new List<T>();
        public T CurrentConfig { get; set; }
    }
}
