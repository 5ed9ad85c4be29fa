// Stand-in for the Revit API (Autodesk.Revit.DB.ViewSheet).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSheet : View
    {

        public ViewSheet() { ViewType = ViewType.DrawingSheet; Category = Category.Of(BuiltInCategory.OST_Sheets); }
        /// <summary>
        /// Unlike Revit, which refuses a sheet number another sheet already has, this stub accepts
        /// any value.
        /// </summary>
        public string SheetNumber { get; set; } = "";
        public ISet<ElementId> GetAllPlacedViews() =>
            new HashSet<ElementId>(Document.Elements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.ViewId));
    }
}
