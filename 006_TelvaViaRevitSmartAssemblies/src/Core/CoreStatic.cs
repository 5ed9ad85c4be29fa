using Autodesk.Revit.UI;

namespace TelvaVia.Revit.SmartAssemblies.Core
{
    /// <summary>
    /// The UI application the last started command gave to the core, for code that runs outside a
    /// Core instance.
    /// </summary>
    public static class CoreStatic
    {
        public static UIApplication UiAppStatic
        {
            get { return Core.uiApp; }
            set { Core.uiApp = value; }
        }
    }
}
