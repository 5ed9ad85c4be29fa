/*
 * Shared colors for the three assembly states: needing an update, up to date, and configuration
 * deleted.
 */
using Ac.WpfControls.Common;

using TelvaVia.Revit.Extentions;

using System.Drawing;

namespace TelvaVia.Revit.SmartAssemblies.Core
{
    public static class AssemblyColors
    {
        public static Color NeedsUpdate = GlobalColorValues.Red;

        public static Color UpToDate = Color.LightGreen;

        public static Color DeletedWTC = Color.FromArgb(174, 223, 225);
    }
}
