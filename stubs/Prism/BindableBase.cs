// Stand-in for Prism.Mvvm.BindableBase (Prism library): INotifyPropertyChanged. The project imports the
// Prism.Mvvm namespace and calls none of its members.
using System.ComponentModel;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
