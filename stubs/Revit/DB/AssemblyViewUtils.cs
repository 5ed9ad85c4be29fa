// Stand-in for the Revit API (Autodesk.Revit.DB): AssemblyViewUtils, ViewSheet.Create, ViewSection.CreateSection and
// ViewFamilyType, made on the in-memory model. A detail section is framed on the assembly's own axes as its orientation says
// (right, up and view direction), its crop box holding the assembly's box in that frame.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class AssemblyViewUtils
    {
        public static ViewSection CreateDetailSection(Document document, ElementId assemblyInstanceId, AssemblyDetailViewOrientation direction) =>
            CreateDetailSection(document, assemblyInstanceId, direction, ElementId.InvalidElementId);

        public static ViewSection CreateDetailSection(Document document, ElementId assemblyInstanceId, AssemblyDetailViewOrientation direction,
            ElementId viewTemplateId)
        {
            var assembly = (AssemblyInstance)document.GetElement(assemblyInstanceId);
            Transform frame = Frame(assembly.GetTransform(), direction);
            return document.AddNew(new ViewSection
            {
                ViewType = direction >= AssemblyDetailViewOrientation.DetailSectionA ? ViewType.Detail : ViewType.Section,
                AssociatedAssemblyInstanceId = assemblyInstanceId, ViewTemplateId = viewTemplateId,
                RightDirection = frame.BasisX, UpDirection = frame.BasisY, ViewDirection = frame.BasisZ,
                CropBox = BoxIn(frame, assembly.get_BoundingBox(null)),
            });
        }

        /// <summary>The view's frame at the assembly's origin: right, up, and towards the viewer, seen from the orientation's side.</summary>
        private static Transform Frame(Transform a, AssemblyDetailViewOrientation direction)
        {
            switch (direction)
            {
                case AssemblyDetailViewOrientation.ElevationTop:
                case AssemblyDetailViewOrientation.HorizontalDetail: return Frame(a.Origin, a.BasisX, a.BasisY, a.BasisZ);
                case AssemblyDetailViewOrientation.ElevationBottom: return Frame(a.Origin, a.BasisX, -a.BasisY, -a.BasisZ);
                case AssemblyDetailViewOrientation.ElevationLeft: return Frame(a.Origin, -a.BasisY, a.BasisZ, -a.BasisX);
                case AssemblyDetailViewOrientation.ElevationRight:
                case AssemblyDetailViewOrientation.DetailSectionB: return Frame(a.Origin, a.BasisY, a.BasisZ, a.BasisX);
                case AssemblyDetailViewOrientation.ElevationBack: return Frame(a.Origin, -a.BasisX, a.BasisZ, a.BasisY);
                default: return Frame(a.Origin, a.BasisX, a.BasisZ, -a.BasisY);
            }
        }

        private static Transform Frame(XYZ origin, XYZ right, XYZ up, XYZ view) =>
            new Transform { Origin = origin, BasisX = right, BasisY = up, BasisZ = view };

        /// <summary>The box in the frame (null for none): the bounds of its corners there, the frame its Transform.</summary>
        private static BoundingBoxXYZ BoxIn(Transform frame, BoundingBoxXYZ box)
        {
            if (box == null) return null;
            var corners = (from x in new[] { box.Min.X, box.Max.X } from y in new[] { box.Min.Y, box.Max.Y } from z in new[] { box.Min.Z, box.Max.Z }
                           select frame.Inverse.OfPoint(new XYZ(x, y, z))).ToList();
            return new BoundingBoxXYZ
            {
                Transform = frame,
                Min = new XYZ(corners.Min(p => p.X), corners.Min(p => p.Y), corners.Min(p => p.Z)),
                Max = new XYZ(corners.Max(p => p.X), corners.Max(p => p.Y), corners.Max(p => p.Z)),
            };
        }

        public static ViewSheet CreateSheet(Document document, ElementId assemblyInstanceId, ElementId titleBlockId) =>
            document.AddNew(new ViewSheet { AssociatedAssemblyInstanceId = assemblyInstanceId });
    }
}
