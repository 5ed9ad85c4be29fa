using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.StartUp
{
    /// <summary>Joins the main-assembly-and-copies system to the application the command runs in.</summary>
    public static class PrimarySecondaryAssemlySystemInitalization
    {
        public static void SetUpdateAssemblyCallbacks(UIApplication uiApp)
        {
            SmartAssembliesAssemblyManager.RefreshView = () => uiApp.ActiveUIDocument?.RefreshActiveView();
        }
    }
}
