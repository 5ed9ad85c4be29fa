// Stand-in for the maker's Ac.Products.Licence library: the licence server and the about box.
// There is no licence server here: every check answers unlicensed.
using System;

namespace Ac.Products.Licence
{
    public enum LicenceState { Unlicensed, Licensed }

    public static class LicenceServer
    {
        /// <summary>Always refuses: no key, no server.</summary>
        public static LicenceState Check(Package package, InstalledPackage installedPackage, Component component, string componentId)
            => LicenceState.Unlicensed;

        public static bool IsLicensed(Package package, InstalledPackage installedPackage, Component component, string componentId)
            => Check(package, installedPackage, component, componentId) == LicenceState.Licensed;
    }

    public static class Manager
    {
        /// <summary>The about box: prints the product, version, component, text and licence state.</summary>
        public static void ShowAboutInfo(InstalledPackage installedPackage, Package package, string componentId, string description, bool showLicenceButton)
        {
            Console.WriteLine("About: " + package?.Name + " " + installedPackage?.Version + " [" + componentId + "]");
            Console.WriteLine(description);
            Console.WriteLine("Licence: " + LicenceServer.Check(package, installedPackage, null, componentId)
                + (showLicenceButton ? " (licence button shown)" : ""));
        }
    }
}
