using System.ComponentModel;
using System.Runtime.CompilerServices;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;

namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A tab of a configuration tree window; the window redraws when a picture or caption changes.
    /// </summary>
    public class TreeViewTabProviderBase : ITreeViewTabProvider, INotifyPropertyChanged
    {
        private string _tag;
        private string _displayName;
        private string _groupBoxDisplayName;
        private string _tabInnerImage;
        private string _tabOutterImage;
        private object _data;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string TAG { get => _tag; set { _tag = value; OnPropertyChanged(); } }
        public string DisplayName { get => _displayName; set { _displayName = value; OnPropertyChanged(); } }
        public string GroupBoxDisplayName { get => _groupBoxDisplayName; set { _groupBoxDisplayName = value; OnPropertyChanged(); } }
        public string TabInnerImage { get => _tabInnerImage; set { _tabInnerImage = value; OnPropertyChanged(); } }
        public string TabOutterImage { get => _tabOutterImage; set { _tabOutterImage = value; OnPropertyChanged(); } }
        public object Data { get => _data; set { _data = value; OnPropertyChanged(); } }

        private bool _isVisible = true;

        /// <summary>The tab is shown in its node (a hidden tab stays in the node's list).</summary>
        public bool IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(); } }
    }
}
