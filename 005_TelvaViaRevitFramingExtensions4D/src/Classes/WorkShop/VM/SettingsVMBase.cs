using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.VM
{
    /// <summary>Base of the view models of a settings page: a changed value raises PropertyChanged.</summary>
    public abstract class SettingsVMBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
