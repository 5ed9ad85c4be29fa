using Ac.Products;

namespace TelvaVia.Revit.TrussRT
{
    public static class CurrentComponentId
    {
        public static string Id = "TelvaVia.TrussRT";
    }

    /// <summary>
    /// The Truss RT component of the maker's product catalogue, and its installation here (null when it
    /// is not installed).
    /// </summary>
    public static class CurrentComponent
    {
        public static Component Component = new Component(CurrentComponentId.Id, "Truss RT");

        public static InstalledComponent InstalledComponent
        {
            get { return Installation.FindComponent(Component); }
        }
    }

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
