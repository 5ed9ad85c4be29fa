using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>A workshop drawing configuration: the settings of a view, or null when it has none.</summary>
    public interface IViewConfig
    {
        IViewConfigItem GetIViewParameters(View view);
    }
}
