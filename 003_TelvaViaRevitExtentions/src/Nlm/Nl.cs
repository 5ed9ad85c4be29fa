using System;
using System.Collections.Generic;
using Ac.Products;
using Ac.Products.Licence;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.Extentions.Nlm
{
    /// <summary>
    /// The network licence check of the maker's tools: a tool starts only with a valid licence of
    /// its package; ResetTimer marks the package's licence as used now.
    /// </summary>
    public static class Nl
    {
        private static readonly Dictionary<string, DateTime> LastUse = new Dictionary<string, DateTime>();

        public static bool CheckLicence(Package package, InstalledPackage installedPackage, Component component, string componentId)
        {
            LicenceStatus status = Manager.GetLicenceStatus(package, installedPackage, component, componentId);
            if (status == LicenceStatus.Valid)
            {
                return true;
            }
            TaskDialog.Show(component?.DisplayName ?? "Licence", status == LicenceStatus.Expired ? "The licence has expired." : "No licence was found.");
            return false;
        }

        public static void ResetTimer(Package package)
        {
            LastUse[package.Id] = DateTime.Now;
        }
    }
}
