using System.IO;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Plugin.Providers;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration
{
    /// <summary>Puts Smart Dimensions together for Smart Assemblies: its folders, the view it works in and where its messages go.</summary>
    public static class SmartDimensionsCompositeRoot
    {
        public static ItemsProvider InitSmartDimensionsForSmartAssemblies(UIApplication uiApp, string configurationPath, string appSettingsPath, bool useMetricImperialPrefix)
        {
            string configurationsFolder = useMetricImperialPrefix ? Path.Combine(configurationPath, uiApp.ActiveUIDocument.Document.DisplayUnitSystem.ToString()) : configurationPath;
            Directory.CreateDirectory(configurationsFolder);
            Directory.CreateDirectory(Path.GetDirectoryName(appSettingsPath));
            return new ItemsProvider(uiApp, configurationsFolder, configurationPath, false);
        }
    }
}
