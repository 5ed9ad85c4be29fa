using Ac.Products;

namespace TelvaVia.Revit.SmartAssemblies.Classes
{
    /// <summary>
    /// The licence identity of Smart Assemblies: its component id.
    /// </summary>
    public static class CurrentComponentId
    {
        public static string Id = "TelvaVia.SmartAssemblies";
    }

    /// <summary>
    /// The Smart Assemblies component of the maker's product catalogue, and its installation here
    /// (null when it is not installed).
    /// </summary>
    public static class CurrentComponent
    {
        public static Component Component = new Component(CurrentComponentId.Id, "Smart Assemblies");

        public static InstalledComponent InstalledComponent
        {
            get { return Installation.FindComponent(Component); }
        }
    }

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
