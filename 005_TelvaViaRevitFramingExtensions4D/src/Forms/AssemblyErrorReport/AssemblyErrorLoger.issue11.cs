using System.Linq;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    public static partial class AssemblyErrorLoger
    {
        /// <summary>Shows the collected items, one line per kind with its count; nothing when there are none.</summary>
        public static void ShowReportIfHasAnyItems()
        {
            if (Items.Count == 0)
            {
                return;
            }
            var lines = Items.GroupBy(i => i.Type).Select(g => g.Key + (g.Count() > 1 ? " (" + g.Count() + ")" : ""));
            TaskDialog.Show("Assembly report", string.Join("\n", lines));
        }
    }
}
