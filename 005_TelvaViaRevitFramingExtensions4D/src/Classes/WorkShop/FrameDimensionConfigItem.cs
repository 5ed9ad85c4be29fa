using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Placement of a dimension line off the element's frame.</summary>
    public static class FrameDimensionConfigItem
    {
        /// <summary>How far from the frame a dimension line goes (the type's snap distance at the view's scale, times factor).</summary>
        public static double GetDimensionDistanceFromFrame(Document doc, DimensionType dt, View view, Line line, ReferenceArray references, double factor)
        {
            return TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements.Rebars.RebarDimensionManager.GetDimensionDistanceFromFrame(doc, dt, view, line, references, factor);
        }
    }
}
