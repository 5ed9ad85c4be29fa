using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Ridges.DeleteRidge
{
    /// <summary>
    /// The ridge members deleted during an update (by UniqueId), whose plates are joined again
    /// across the ridge.
    /// </summary>
    public class DeleteRidgeReconnectPlates
    {
        public List<string> DeletedRidgeUniqueIds { get; } = new List<string>();
    }
}
