using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D
{
    public static partial class GLOBAL_SETTINGS
    {
        /// <summary>The document the configuration windows work on.</summary>
        public static Document DocumentStatic { get; set; }
    }
}
