using Autodesk.Revit.DB;

namespace TelvaVia.Geometry
{
    public static class ElementCutExtensions
    {
        /// <summary>Some void instance cuts the element, so its geometry differs from its own shape.</summary>
        public static bool IsElementCutted(this Element element)
        {
            return InstanceVoidCutUtils.GetCuttingVoidInstances(element).Count > 0;
        }
    }
}
