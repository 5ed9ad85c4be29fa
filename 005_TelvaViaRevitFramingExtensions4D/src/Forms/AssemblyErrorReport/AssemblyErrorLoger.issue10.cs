using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    public static partial class AssemblyErrorLoger
    {
        /// <summary>The assembly (and its main element) the next logged items belong to.</summary>
        public static AssemblyInstance CurrentAssembly { get; private set; }

        public static Element CurrentElement { get; private set; }

        public static void InitCurrent(AssemblyInstance assembly, Element mainElement = null)
        {
            CurrentAssembly = assembly;
            CurrentElement = mainElement;
        }

        /// <summary>Shows the warnings and errors logged since Init, one line each; nothing when there are none.</summary>
        public static void ShowReport()
        {
            var lines = Items.Where(i => i.Type != ReportItemType.CreateAssemblyError && i.Type != ReportItemType.OutOff4DCapabilities)
                .Select(i => i.Type + (i.Args.Length > 0 ? ": " + string.Join(", ", i.Args) : "")).ToList();
            if (lines.Count > 0)
            {
                TaskDialog.Show("Assembly Report", string.Join("\n", lines));
            }
        }
    }
}
