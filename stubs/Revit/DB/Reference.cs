// Stand-in for the Revit API (Autodesk.Revit.DB.Reference).
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element) { if (element != null) ElementId = element.Id; }
        public ElementId ElementId { get; set; } = ElementId.InvalidElementId;
        public ElementReferenceType ElementReferenceType { get; set; } = ElementReferenceType.REFERENCE_TYPE_NONE;
        public XYZ GlobalPoint { get; set; }
        /// <summary>Stand-in: the geometry this reference points at (a face or an edge), and an end index for curve ends.</summary>
        public GeometryObject Target { get; set; }
        public int EndIndex { get; set; } = -1;
        public string ConvertToStableRepresentation(Document document) => $"{UniqueOf(document)}:{(Target as Face)?.Index ?? -1}:{EndIndex}" + (Target is Edge edge ? $":E{edge.Index}" : "");
        private string UniqueOf(Document document) => document?.GetElement(ElementId)?.UniqueId ?? ElementId.ToString();
        public bool EqualTo(Reference other) => other != null && other.ElementId == ElementId && ReferenceEquals(other.Target, Target) && other.EndIndex == EndIndex;
    }
}
