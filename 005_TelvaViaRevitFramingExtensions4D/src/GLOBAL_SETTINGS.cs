using TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache;

namespace TelvaVia.Revit.FramingExtensions4D
{
    /// <summary>
    /// Settings the framing tools share for the session.
    /// </summary>
    public static partial class GLOBAL_SETTINGS
    {
        public static BeamsCache GlobalBeamsCache { get; set; } = new BeamsCache();
    }
}
