using Ac.Products;

namespace TelvaVia.Revit.SmartAssemblies.Classes
{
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
}
