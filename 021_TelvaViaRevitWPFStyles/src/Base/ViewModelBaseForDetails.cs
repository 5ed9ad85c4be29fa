using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelvaVia.Revit.WPFStyles.Base
{
    /// <summary>The base of the view models behind the detail tabs of a configuration window.</summary>
    public class ViewModelBaseForDetails : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
