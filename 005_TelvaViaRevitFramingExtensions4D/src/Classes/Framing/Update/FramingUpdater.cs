using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update
{
    /// <summary>
    /// Brings a host's stored framing up to date with a changed frame.
    /// </summary>
    public class FramingUpdater
    {
        private readonly FrameHost _host;

        private FramingUpdater(FrameHost host)
        {
            _host = host;
        }

        public static FramingUpdater GetUpdaterForFrame(FrameHost host, TotalFrame frame)
        {
            return new FramingUpdater(host);
        }

        /// <summary>
        /// Stores the frame on its layer of the host. Returns true when the update failed, false
        /// when it went through.
        /// </summary>
        public bool Update(TotalFrame frame)
        {
            try
            {
                frame.PersistOn(_host, frame.LayerInfo.MainLayer);
                return false;
            }
            catch (System.InvalidOperationException)
            {
                return true;
            }
        }
    }
}
