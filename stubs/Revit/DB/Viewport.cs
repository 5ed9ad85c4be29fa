// Stand-in for the Revit API (Autodesk.Revit.DB.Viewport).
namespace Autodesk.Revit.DB
{
    public class Viewport : Element
    {
        public ElementId SheetId { get; set; } = ElementId.InvalidElementId;
        public ElementId ViewId { get; set; } = ElementId.InvalidElementId;
        public XYZ Center { get; set; } = XYZ.Zero;
        /// <summary>
        /// This stub makes no check, while Revit refuses a view that is already on a sheet.
        /// </summary>
        public static Viewport Create(Document document, ElementId sheetId, ElementId viewId, XYZ point) =>
            document.AddNew(new Viewport { SheetId = sheetId, ViewId = viewId, Center = point, OwnerViewId = sheetId });
    }
}
