using System.ComponentModel;
using System.Runtime.CompilerServices;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.WPFStyles.ObservableCollections;

namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A node of a configuration tree window and the tabs it shows.
    /// </summary>
    public class TreeViewNodeProvider : INotifyPropertyChanged
    {
        private string _displayName;
        private bool _isVisible = true;
        private string _imageResourceName;

        public TreeViewNodeProvider(string displayName, ObservableCollectionEx<ITreeViewTabProvider> tabsProvider, string tag)
        {
            _displayName = displayName;
            TabsProvider = tabsProvider ?? new ObservableCollectionEx<ITreeViewTabProvider>();
            TAG = tag;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string TAG { get; set; }
        public ObservableCollectionEx<ITreeViewTabProvider> TabsProvider { get; }
        public string DisplayName { get => _displayName; set { _displayName = value; OnPropertyChanged(); } }
        public bool IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(); } }
        public string ImageResourceName { get => _imageResourceName; set { _imageResourceName = value; OnPropertyChanged(); } }

        private object _data;
        private bool _showNotificationCircle;

        /// <summary>Whatever the node stands for (a rule, a settings object).</summary>
        public object Data { get => _data; set { _data = value; OnPropertyChanged(); } }
        public bool ShowNotificationCircle { get => _showNotificationCircle; set { _showNotificationCircle = value; OnPropertyChanged(); } }
    }
}
