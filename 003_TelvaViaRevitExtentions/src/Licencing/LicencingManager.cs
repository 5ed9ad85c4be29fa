using System;
using Autodesk.Revit.UI;
using Slps.Engine.Licensing;

namespace TelvaVia.Revit.Extentions.Licencing
{
    /// <summary>
    /// Starts the maker's licence-protected tools and opens the licence window from the about box.
    /// </summary>
    public static class LicencingManager
    {
        /// <summary>
        /// Runs the tool's protected start. A refusal of the protection runtime is shown to the
        /// user and passed on, so the command ends failed.
        /// </summary>
        public static void LaunchProtectedTool(Action protectedTool)
        {
            try
            {
                protectedTool();
            }
            catch (LicenseRefusedException ex)
            {
                TaskDialog.Show("Licence", "The tool could not be started: no valid licence was found.\n" + ex.Message);
                throw;
            }
        }

        /// <summary>The about box's licence button: shows the licence state of the installed products.</summary>
        public static void ShowLicButton()
        {
            TaskDialog.Show("Licence", "No licence was found for this product.");
        }
    }
}
