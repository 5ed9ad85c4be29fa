using System.ComponentModel;
using System.Runtime.CompilerServices;
using TelvaVia.Revit.WPFStyles.ObservableCollections;

namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// View model of a configuration tree window: its nodes, in display order.
    /// </summary>
    public class TreeWindowVM : INotifyPropertyChanged
    {
        private ObservableCollectionEx<TreeViewNodeProvider> _treeNodes = new ObservableCollectionEx<TreeViewNodeProvider>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ObservableCollectionEx<TreeViewNodeProvider> TreeNodes
        {
            get => _treeNodes;
            set { _treeNodes = value; OnPropertyChanged(); }
        }
    }
}
