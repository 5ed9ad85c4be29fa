/*
 * Reads a frame's configuration type straight from its LayerInfo, offered as an extension method
 * on TotalFrame.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Elements.ElementExtentions
{
    public static class TotalFrameExtensions
    {
        /// <summary>The configuration type of the frame's layer.</summary>
        public static ConfigurationType GetConfigurationType(this TotalFrame frame)
        {
            // A null frame or a null LayerInfo throws NullReferenceException here.
            return frame.LayerInfo.ConfigurationType;
        }
    }
}
