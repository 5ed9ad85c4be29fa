namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_SETTINGS
    {
        /// <summary>Configuration trees show all their nodes, also those meant for walls only.</summary>
        public static bool OPEN_ALL_TREE { get; set; }
    }
}
