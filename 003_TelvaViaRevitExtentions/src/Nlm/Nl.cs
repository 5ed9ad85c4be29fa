using Ac.Products;
using Ac.Products.Licence;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.Extentions.Nlm
{
    /// <summary>
    /// The network licence check of the maker's tools: a tool starts only with a valid licence of
    /// its package. ResetTimer does nothing.
    /// </summary>
    public static class Nl
    {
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
        }
    }
}
