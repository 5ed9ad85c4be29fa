using Ac.Products;

namespace TelvaVia.Revit.SmartAssemblies.Classes
{
    /// <summary>
    /// The package that sells Smart Assemblies, and its installation here (null when it is not
    /// installed).
    /// </summary>
    public static class CurrentPackage
    {
        public static Package Package = new Package("TelvaVia.SmartAssemblies.Package", "Smart Assemblies", CurrentComponent.Component);

        public static InstalledPackage InstalledPackage
        {
            get { return Installation.FindPackage(Package); }
        }
    }
}
