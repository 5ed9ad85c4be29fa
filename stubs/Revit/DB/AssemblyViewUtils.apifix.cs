// Stand-in for the Revit API (Autodesk.Revit.DB): AssemblyViewUtils, ViewSheet.Create, ViewSection.CreateSection and
// ViewFamilyType, made on the in-memory model.
namespace Autodesk.Revit.DB
{
    public enum AssemblyDetailViewOrientation
    {
        ElevationTop, ElevationBottom, ElevationLeft, ElevationRight, ElevationFront, ElevationBack,
        DetailSectionA, DetailSectionB, HorizontalDetail,
    }

    public enum ViewFamily
    {
        Invalid, ThreeDimensional, Walkthrough, ImageView, Schedule, CostReport, LoadsReport, PressureLossReport, PanelSchedule,
        GraphicalColumnSchedule, StructuralPlan, AreaPlan, FloorPlan, CeilingPlan, Elevation, Section, Detail, Drafting, Legend, Sheet,
    }

    public partial class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; set; } = ViewFamily.Section;
    }

    public static partial class AssemblyViewUtils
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

    public partial class ViewSheet
    {
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId) => document.AddNew(new ViewSheet());
    }

    public partial class ViewSection
    {
        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox) =>
            document.AddNew(new ViewSection { CropBox = sectionBox });
    }

    public partial class Opening
    {
        /// <summary>The element the opening is cut in.</summary>
        public Element Host => Document?.GetElement(HostId);
    }

    public partial class HostedSweep
    {
        /// <summary>The edges of its host the sweep runs along (here one reference to the host).</summary>
        public ReferenceArray GetEdgeReferences() =>
            new ReferenceArray(Document?.GetElement(HostId) is Element host ? new[] { new Reference(host) } : new Reference[0]);
    }
}
