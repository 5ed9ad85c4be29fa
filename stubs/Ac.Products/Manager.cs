// Stand-in for Ac.Products.Licence (Ac.Products.Licence.Manager).
using System;

namespace Ac.Products.Licence
{
    public static class Manager
    {
        /// <summary>Asks the licence server for the package's licence: there is none here.</summary>
        public static LicenceStatus GetLicenceStatus(Package package, InstalledPackage installedPackage, Component component, string componentId) => LicenceStatus.NotFound;

        public static void ShowAboutInfo(InstalledPackage installedPackage, Package package, string componentId, string message, Action showLicence)
        {
            Console.WriteLine("[About] " + (package?.DisplayName ?? "") + " (" + componentId + ")" + (installedPackage == null ? ", not installed" : ", version " + installedPackage.Version));
            Console.WriteLine("[About] " + message);
            Console.WriteLine("[About] licence: " + GetLicenceStatus(package, installedPackage, null, componentId));
        }
    }
}
