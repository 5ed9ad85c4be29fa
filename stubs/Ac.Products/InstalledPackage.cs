// Stand-in for Ac.Products (Ac.Products.InstalledPackage).
namespace Ac.Products
{
    /// <summary>A package as installed on this machine (none is, here).</summary>
    public class InstalledPackage
    {
        public string Version { get; }
    }
}
