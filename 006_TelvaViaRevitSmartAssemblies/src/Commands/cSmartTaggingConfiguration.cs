/*
 * Revit command that opens the smart tags panel through Core. It uses the Core constructor that
 * takes the UIApplication, a ShowSmartTagsPanel and the group name together. The group name is
 * localized by the runtime class name.
 */
using Tallenex.Mui;

using TelvaVia.Revit.Extentions;
using TelvaVia.Revit.FramingDimensioning.Plugin.Starts;
using TelvaVia.Revit.SmartAssemblies.Core;
using TelvaVia.Revit.SmartTags;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System.Windows.Media.Imaging;

namespace TelvaVia.Revit.SmartAssemblies.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    class cSmartTaggingConfiguration : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            BitmapImage image = null;

            Core.Core cs = new Core.Core(commandData.Application, new ShowSmartTagsPanel(image), Localization.GetString(GetType().Name));
            cs.Start();
            return cs.Result;
        }
    }

}
