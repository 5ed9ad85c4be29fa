using TelvaVia.CommonControls.Filtering.Implementations.Persistance;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache
{
    /// <summary>
    /// What the framing tools last learnt about the model's member types.
    /// </summary>
    public class BeamsCache
    {
        /// <summary>The types filter the user last used, or null.</summary>
        public TypesFilter LastSeenTypesFilter { get; set; }
    }
}
