namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes
{
    public partial class TreeViewNodeProvider
    {
        private object _data;
        private bool _showNotificationCircle;

        /// <summary>Whatever the node stands for (a rule, a settings object).</summary>
        public object Data { get => _data; set { _data = value; OnPropertyChanged(); } }
        public bool ShowNotificationCircle { get => _showNotificationCircle; set { _showNotificationCircle = value; OnPropertyChanged(); } }
    }
}
