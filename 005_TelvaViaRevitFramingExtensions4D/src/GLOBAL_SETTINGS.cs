using TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D
{
    /// <summary>
    /// Settings the framing tools share for the session.
    /// </summary>
    public static class GLOBAL_SETTINGS
    {
        public static BeamsCache GlobalBeamsCache { get; set; } = new BeamsCache();

        /// <summary>The running tool is Smart Assemblies (not a framing tool).</summary>
        public static bool IsSmartAssembliesTool { get; set; }

        /// <summary>Assembly sheets are numbered with a postfix when the number is taken.</summary>
        public static bool USE_SHEET_NUMBER_POSTFIX { get; set; }

        public static void SetStaticDocument(Document document)
        {
            DocumentStatic = document;
        }

        /// <summary>Configuration trees show all their nodes, also those meant for walls only.</summary>
        public static bool OPEN_ALL_TREE { get; set; }

        /// <summary>The document the configuration windows work on.</summary>
        public static Document DocumentStatic { get; set; }

        /// <summary>Shared parameter stamped on assembly members with the time the assembly was created or updated.</summary>
        public const string ASSEMBLY_CREATED = "Smart Assembly Created";

        /// <summary>Shared parameter stamped on assembly members with the workshop drawing configuration (SDC) name.</summary>
        public const string SDC = "Smart Assembly Configuration";
    }
}
