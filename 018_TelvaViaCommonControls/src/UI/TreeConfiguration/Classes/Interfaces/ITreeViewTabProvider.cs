namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces
{
    /// <summary>
    /// One tab of a node in a configuration tree window: its tag, caption and two preview pictures.
    /// </summary>
    public interface ITreeViewTabProvider
    {
        string TAG { get; set; }
        string DisplayName { get; set; }
        string TabInnerImage { get; set; }
        string TabOutterImage { get; set; }

        /// <summary>Whatever the tab edits.</summary>
        object Data { get; set; }

        /// <summary>The tab is shown in its node.</summary>
        bool IsVisible { get; set; }
    }
}
