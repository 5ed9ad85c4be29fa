// Stand-in for the Revit API (Autodesk.Revit.DB): AssemblyViewUtils, ViewSheet.Create, ViewSection.CreateSection and
// ViewFamilyType, made on the in-memory model.
namespace Autodesk.Revit.DB
{
    public static class AssemblyViewUtils
    {
        public static ViewSection CreateDetailSection(Document document, ElementId assemblyInstanceId, AssemblyDetailViewOrientation direction) =>
            CreateDetailSection(document, assemblyInstanceId, direction, ElementId.InvalidElementId);

        public static ViewSection CreateDetailSection(Document document, ElementId assemblyInstanceId, AssemblyDetailViewOrientation direction,
            ElementId viewTemplateId) =>
            document.AddNew(new ViewSection
            {
                ViewType = direction >= AssemblyDetailViewOrientation.DetailSectionA ? ViewType.Detail : ViewType.Section,
                AssociatedAssemblyInstanceId = assemblyInstanceId, ViewTemplateId = viewTemplateId,
                CropBox = document.GetElement(assemblyInstanceId)?.get_BoundingBox(null),
            });

        public static ViewSheet CreateSheet(Document document, ElementId assemblyInstanceId, ElementId titleBlockId) =>
            document.AddNew(new ViewSheet { AssociatedAssemblyInstanceId = assemblyInstanceId });
    }
}
