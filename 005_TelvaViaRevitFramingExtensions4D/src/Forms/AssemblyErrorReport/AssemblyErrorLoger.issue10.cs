using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.Extentions.GravityPoint;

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
                .Select(i => i.Type + (i.Args.Length > 0 ? ": " + string.Join(", ", i.Args.Select(Describe)) : "")).ToList();
            if (lines.Count > 0)
            {
                TaskDialog.Show("Assembly Report", string.Join("\n", lines));
            }
        }

        /// <summary>What an item's argument names: for a gravity-point error the assembly, each element and what it misses.</summary>
        private static string Describe(object arg)
        {
            switch (arg)
            {
                case Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointManager.GravityPointMissinCommponent, GravityPointManager.GravityPointErroLogItemTextData>>> gravity:
                    return string.Join("\n", gravity.Item2.Select(m => "assembly " + gravity.Item1?.Name + ", element " + Describe(m.Item2 ?? (object)m.Item1) + ", missing " + m.Item3 + (m.Item4 != null ? " (" + m.Item4.Text + ")" : "")));
                case Element element:
                    return (element.Name + " (Id " + element.Id.IntegerValue + ")").Trim();
                default:
                    return arg?.ToString();
            }
        }
    }
}
