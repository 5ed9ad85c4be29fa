using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using ElementTypeGroup = TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations.ElementTypeGroup;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers
{
    /// <summary>
    /// Tells which element group a rule applies to: curve-based members, columns, hosted and
    /// point-based family instances, and point details placed on a face.
    /// </summary>
    public static class ElementGroupingByMeasureConfig
    {
        public static bool IsFamilyCurveBased(Element element)
        {
            return element is FamilyInstance && element.Location is LocationCurve;
        }

        public static bool IsLineBasedElement(Element element)
        {
            return element.Location is LocationCurve curve && curve.Curve is Line;
        }

        public static bool IsPointBasedElement(Element element)
        {
            return element.Location is LocationPoint;
        }

        public static bool IsHosted(Element element)
        {
            return element is FamilyInstance instance && instance.Host != null;
        }

        /// <summary>A view-specific point family placed on a host's face.</summary>
        public static bool IsPointFaceBasedDetail(Element element)
        {
            return IsPointBasedElement(element) && IsHosted(element) && element.ViewSpecific;
        }

        public static bool IsColumn(Element element)
        {
            var category = element.Category?.Id.IntegerValue;
            return category == (int)BuiltInCategory.OST_StructuralColumns || category == (int)BuiltInCategory.OST_Columns ||
                   (element is FamilyInstance instance && instance.StructuralType == StructuralType.Column);
        }

        /// <summary>
        /// The group of a rule without a category that the element falls into, as the smart tags
        /// group it: framing and generic line-based members first, then columns, point details on a
        /// face, hosted and free point-based instances; null for any other element.
        /// </summary>
        public static ElementTypeGroup? GetGroup(Element element)
        {
            var category = element.Category?.Id.IntegerValue;
            if ((category == (int)BuiltInCategory.OST_StructuralFraming || category == (int)BuiltInCategory.OST_GenericModel || category == -2009030) &&
                IsFamilyCurveBased(element) && IsLineBasedElement(element) && !IsPointFaceBasedDetail(element) &&
                (!IsHosted(element) || !IsPointBasedElement(element)))
                return ElementTypeGroup.FrameCurveBased;
            if (IsColumn(element)) return ElementTypeGroup.Column;
            if (IsPointFaceBasedDetail(element)) return ElementTypeGroup.AdaptiveHosted;
            if (IsHosted(element) && IsPointBasedElement(element)) return ElementTypeGroup.Hosted;
            if (IsPointBasedElement(element)) return ElementTypeGroup.PointBased;
            return null;
        }
    }
}
