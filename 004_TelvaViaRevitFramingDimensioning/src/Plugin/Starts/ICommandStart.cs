using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Starts
{
    /// <summary>A command that runs on the application and tells how it ended.</summary>
    public interface ICommandStart
    {
        Result Start(UIApplication uiApp);
    }
}
