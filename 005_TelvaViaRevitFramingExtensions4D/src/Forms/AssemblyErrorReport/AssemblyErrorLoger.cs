using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    /// <summary>
    /// Collects the warnings and errors met while an assembly is created or updated, for the
    /// report shown at the end.
    /// </summary>
    public static partial class AssemblyErrorLoger
    {
        public class ReportItem
        {
            public ReportItem(ReportItemType type, object[] args) { Type = type; Args = args; }
            public ReportItemType Type { get; }
            public object[] Args { get; }
        }

        public static List<ReportItem> Items { get; } = new List<ReportItem>();

        /// <summary>Starts a new report.</summary>
        public static void Init()
        {
            Items.Clear();
        }

        public static void Log(ReportItemType type, params object[] args)
        {
            Items.Add(new ReportItem(type, args));
        }
    }
}
