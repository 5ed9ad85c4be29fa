// Stand-in for the Revit API (Autodesk.Revit.UI.TaskDialog).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        /// <summary>Stand-in: every text a TaskDialog showed, in order.</summary>
        public static List<string> Shown { get; } = new List<string>();
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; }
        public TaskDialogCommonButtons CommonButtons { get; } = TaskDialogCommonButtons.Ok;
        public TaskDialogResult DefaultButton { get; } = TaskDialogResult.None;

        public TaskDialogResult Show()
        {
            Print(Title, string.Join(Environment.NewLine, new[] { MainInstruction, MainContent }.Where(s => !string.IsNullOrEmpty(s))));
            if (DefaultButton != TaskDialogResult.None) return DefaultButton;
            foreach (var (b, r) in new[] { (TaskDialogCommonButtons.Ok, TaskDialogResult.Ok), (TaskDialogCommonButtons.Yes, TaskDialogResult.Yes), (TaskDialogCommonButtons.Close, TaskDialogResult.Close), (TaskDialogCommonButtons.Retry, TaskDialogResult.Retry), (TaskDialogCommonButtons.No, TaskDialogResult.No), (TaskDialogCommonButtons.Cancel, TaskDialogResult.Cancel) })
                if (CommonButtons.HasFlag(b)) return r;
            return TaskDialogResult.Ok;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) => new TaskDialog(title) { MainInstruction = mainInstruction }.Show();

        private static void Print(string title, string text)
        {
            Shown.Add(text);
            Console.WriteLine("[TaskDialog] " + title + ": " + text);
        }
    }
}
