/*
 * Holds frame data shared across a wall's framing: its start-to-end direction and its tool
 * settings.
 */
namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    public class CommonWallFrameInfo
    {
        public XYZSerializable StartToEndDirection { get; set; } = new XYZSerializable();
        public ToolsSettings ToolsSettings { get; set; } = new ToolsSettings();
    }
}
