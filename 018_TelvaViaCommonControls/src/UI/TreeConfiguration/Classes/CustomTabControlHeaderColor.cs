namespace TelvaVia.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>The colour of a tree node or tab header: plain, or telling whether a tag is set.</summary>
    public enum CustomTabControlHeaderColor
    {
        Default,
        WithTag,
        WithoutTag
    }
}
