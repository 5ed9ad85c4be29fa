// Stand-in for the Revit API (Autodesk.Revit.UI): the command interfaces, the UI application and document,
// and a TaskDialog that prints its text and returns its default answer.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public partial class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; set; }
        public IDictionary<string, string> JournalData { get; } = new Dictionary<string, string>();
        public View View => Application?.ActiveUIDocument?.Document?.ActiveView;
    }

    public partial class UIControlledApplication
    {
        public UIControlledApplication(Autodesk.Revit.ApplicationServices.Application application) { ControlledApplication = application; }
        public Autodesk.Revit.ApplicationServices.Application ControlledApplication { get; }
        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);
        public IntPtr MainWindowHandle => IntPtr.Zero;
    }

    public partial class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; Current = this; }
        /// <summary>Stand-in: Revit's one UIApplication, the one made last; ExternalEvent runs its handlers with it.</summary>
        internal static UIApplication Current { get; private set; }
        public UIApplication(UIDocument document) : this(document.Document.Application ?? new Autodesk.Revit.ApplicationServices.Application()) { ActiveUIDocument = document; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
        public AddInId ActiveAddInId { get; set; } = new AddInId(Guid.Empty);
        public IntPtr MainWindowHandle => IntPtr.Zero;
    }

    public partial class UIDocument
    {
        public UIDocument(Document document) { Document = document; Selection = Autodesk.Revit.UI.Selection.Selection.Of(document); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }
        public void RefreshActiveView() { }
        public void ShowElements(ICollection<ElementId> ids) { }
        public void ShowElements(ElementId id) { }
        public void ShowElements(Element e) { }
        public IList<UIView> GetOpenUIViews() => Document.ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(Document.ActiveView) };
    }

    public partial class UIView
    {
        private XYZ corner1, corner2;
        public UIView(View view) { ViewId = view.Id; var b = view.CropBox; corner1 = b?.Min ?? new XYZ(-50, -50, 0); corner2 = b?.Max ?? new XYZ(50, 50, 0); }
        public ElementId ViewId { get; }
        public IList<XYZ> GetZoomCorners() => new List<XYZ> { corner1, corner2 };
        public void ZoomToFit() { }
        public void Close() { }
    }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public partial class TaskDialog
    {
        /// <summary>Stand-in: every text a TaskDialog showed, in order.</summary>
        public static List<string> Shown { get; } = new List<string>();
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.Ok;
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;

        public TaskDialogResult Show()
        {
            Print(Title, string.Join(Environment.NewLine, new[] { MainInstruction, MainContent }.Where(s => !string.IsNullOrEmpty(s))));
            if (DefaultButton != TaskDialogResult.None) return DefaultButton;
            foreach (var (b, r) in new[] { (TaskDialogCommonButtons.Ok, TaskDialogResult.Ok), (TaskDialogCommonButtons.Yes, TaskDialogResult.Yes), (TaskDialogCommonButtons.Close, TaskDialogResult.Close), (TaskDialogCommonButtons.Retry, TaskDialogResult.Retry), (TaskDialogCommonButtons.No, TaskDialogResult.No), (TaskDialogCommonButtons.Cancel, TaskDialogResult.Cancel) })
                if (CommonButtons.HasFlag(b)) return r;
            return TaskDialogResult.Ok;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) => new TaskDialog(title) { MainInstruction = mainInstruction }.Show();
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons, TaskDialogResult defaultButton) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons, DefaultButton = defaultButton }.Show();

        private static void Print(string title, string text)
        {
            Shown.Add(text);
            Console.WriteLine("[TaskDialog] " + title + ": " + text);
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class AddInId
    {
        public AddInId(Guid id) { Guid = id; }
        public Guid Guid { get; }
    }
}
