// Stand-in for Ac.Products (Ac.Products.Installation).
namespace Ac.Products
{
    /// <summary>What is installed here: no package and no component of the maker.</summary>
    public static class Installation
    {
        public static InstalledPackage FindPackage(Package package) => null;
        public static InstalledComponent FindComponent(Component component) => null;
    }
}
