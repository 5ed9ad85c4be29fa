using Ac.Products;

namespace TelvaVia.Revit.TrussRT
{
    /// <summary>
    /// The package that sells Truss RT (SpProduct's product), and its installation here (null when it is
    /// not installed).
    /// </summary>
    public static class CurrentPackage
    {
        public static Package Package = new Package(SpProduct.Name + " " + SpProduct.Version, SpProduct.Name, CurrentComponent.Component);

        public static InstalledPackage InstalledPackage
        {
            get { return Installation.FindPackage(Package); }
        }
    }
}
