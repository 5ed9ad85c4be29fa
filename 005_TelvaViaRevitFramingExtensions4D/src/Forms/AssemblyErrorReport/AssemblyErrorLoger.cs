using System.Collections.Generic;
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.Extentions.GravityPoint;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    /// <summary>
    /// Collects the warnings and errors met while an assembly is created or updated, for the
    /// report shown at the end.
    /// </summary>
    public static class AssemblyErrorLoger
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

        /// <summary>The assembly (and its main element) the next logged items belong to.</summary>
        public static AssemblyInstance CurrentAssembly { get; private set; }

        public static Element CurrentElement { get; private set; }

        public static void InitCurrent(AssemblyInstance assembly, Element mainElement = null)
        {
            CurrentAssembly = assembly;
            CurrentElement = mainElement;
        }

        /// <summary>Shows the warnings and errors logged since Init, one line each; nothing when there are none. The log then starts afresh.</summary>
        public static void ShowReport()
        {
            var lines = Items.Where(i => i.Type != ReportItemType.CreateAssemblyError && i.Type != ReportItemType.OutOff4DCapabilities)
                .Select(i => i.Type + (i.Args.Length > 0 ? ": " + string.Join(", ", i.Args.Select(Describe)) : "")).ToList();
            if (lines.Count > 0)
            {
                TaskDialog.Show("Assembly Report", string.Join("\n", lines));
            }
            Init();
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

        /// <summary>Shows the report (ShowReport) when anything was logged since Init.</summary>
        public static void ShowReportIfHasAnyItems()
        {
            if (Items.Count > 0)
            {
                ShowReport();
            }
        }

        /// <summary>The workshop drawing configuration (SDC) the current assembly is updated with.</summary>
        public static string CurrentSDCName { get; private set; } = "";

        public static void InitCurrentSDCName(string name)
        {
            CurrentSDCName = name ?? "";
        }
    }
}
