namespace TelvaVia.SplitExtentions
{
    /// <summary>How a part is split into pieces (the special layout split of a part configuration).</summary>
    public class SplitSettings
    {
    }
}
