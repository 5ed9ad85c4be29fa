namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_SETTINGS
    {
        /// <summary>Shared parameter stamped on assembly members with the time the assembly was created or updated.</summary>
        public const string ASSEMBLY_CREATED = "Smart Assembly Created";

        /// <summary>Shared parameter stamped on assembly members with the workshop drawing configuration (SDC) name.</summary>
        public const string SDC = "Smart Assembly Configuration";
    }
}
