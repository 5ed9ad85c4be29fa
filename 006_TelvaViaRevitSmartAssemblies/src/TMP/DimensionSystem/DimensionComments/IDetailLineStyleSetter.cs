using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.DimensionComments
{
    /// <summary>
    /// Gives a detail line drawn with dimensions the line style of the same name.
    /// </summary>
    public interface IDetailLineStyleSetter
    {
        void SetDetailLineStyleIfNeeded(DetailCurve line, string lineStyleName);
    }
}
