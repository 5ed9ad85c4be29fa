namespace TelvaVia.Revit.WPFStyles.Controls
{
    /// <summary>A tooltip with a header line and a description.</summary>
    public class CustomTooltip
    {
        public CustomTooltip(string header, string description)
        {
            Header = header;
            Description = description;
        }

        public string Header { get; }
        public string Description { get; }
    }
}
