// Stand-in for the Revit API (Autodesk.Revit.DB.ViewSection).
namespace Autodesk.Revit.DB
{
    public class ViewSection : View
    {
        /// <summary>
        /// The viewFamilyTypeId argument is ignored here, while Revit makes the section of that
        /// type.
        /// </summary>
        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox) =>
            document.AddNew(new ViewSection { CropBox = sectionBox });

 public ViewSection() { ViewType = ViewType.Section; }
    }
}
