// Stand-in for the Revit API (Autodesk.Revit.UI.UIView).
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIView
    {
        private XYZ corner1, corner2;
        public UIView(View view) { ViewId = view.Id; var b = view.CropBox; corner1 = b?.Min ?? new XYZ(-50, -50, 0); corner2 = b?.Max ?? new XYZ(50, 50, 0); }
        public ElementId ViewId { get; }
        /// <summary>
        /// ZoomToFit and Close do nothing here, while Revit zooms the view window and closes it.
        /// </summary>
        public void ZoomToFit() { }
        public void Close() { }
    }
}
