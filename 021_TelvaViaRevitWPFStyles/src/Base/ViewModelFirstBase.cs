/*
 * Base for a view model that is built around its view: it keeps the view it is given for its whole
 * life and raises PropertyChanged with the given name, or with the calling member's name when none
 * is passed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelvaVia.Revit.WPFStyles.Base
{
    /// <summary>A view model made first, that drives the view it is given.</summary>
    public class ViewModelFirstBase<TView> : INotifyPropertyChanged
    {
        public ViewModelFirstBase(TView view)
        {
            View = view;
        }

        public TView View { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
