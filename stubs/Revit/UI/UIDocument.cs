// Stand-in for the Revit API (Autodesk.Revit.UI.UIDocument).
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; Selection = Autodesk.Revit.UI.Selection.Selection.Of(document); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }
        /// <summary>
        /// This does nothing here, while Revit redraws the active view.
        /// </summary>
        public void RefreshActiveView() { }
        public IList<UIView> GetOpenUIViews() => Document.ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(Document.ActiveView) };
    }
}
