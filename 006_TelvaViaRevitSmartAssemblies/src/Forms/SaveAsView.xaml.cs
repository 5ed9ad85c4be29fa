/*
 * Hosts a WPF window whose data context is a closable view model, which can close the window by
 * raising its CloseEvent.
 */
using System.Windows;
using TelvaVia.CommonControls.UI.MessageBoxEx;

namespace TelvaVia.Revit.SmartAssemblies.Forms
{
    public partial class SaveAsView : Window
    {
        public SaveAsView(IClosableViewModel viewModel)
        {
            this.InitializeComponent();
            viewModel.CloseEvent += this.Close;
            DataContext = viewModel;
        }
    }
}
