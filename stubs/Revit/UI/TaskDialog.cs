// Stand-in for the Revit API (Autodesk.Revit.UI.TaskDialog).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public class TaskDialog
    {
        /// <summary>Stand-in: every text a TaskDialog showed, in order.</summary>
        public static List<string> Shown { get; } = new List<string>();
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }

        /// <summary>
        /// Nothing is shown or waited for: the text is recorded and printed, and the result is
        /// always Ok.
        /// </summary>
        public TaskDialogResult Show()
        {
            Print(Title, MainInstruction ?? "");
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
