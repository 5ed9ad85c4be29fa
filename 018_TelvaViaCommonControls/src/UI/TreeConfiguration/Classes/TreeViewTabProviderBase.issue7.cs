namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes
{
    public partial class TreeViewTabProviderBase
    {
        private bool _isVisible = true;

        /// <summary>The tab is shown in its node (a hidden tab stays in the node's list).</summary>
        public bool IsVisible { get => _isVisible; set { _isVisible = value; OnPropertyChanged(); } }
    }
}
