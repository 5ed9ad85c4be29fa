using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_SETTINGS
    {
        /// <summary>The running tool is Smart Assemblies (not a framing tool).</summary>
        public static bool IsSmartAssembliesTool { get; set; }

        /// <summary>Assembly sheets are numbered with a postfix when the number is taken.</summary>
        public static bool USE_SHEET_NUMBER_POSTFIX { get; set; }

        public static void SetStaticDocument(Document document)
        {
            DocumentStatic = document;
        }
    }
}
