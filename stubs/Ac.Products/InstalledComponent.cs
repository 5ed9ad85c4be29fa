// Stand-in for Ac.Products (Ac.Products.InstalledComponent).
namespace Ac.Products
{
    /// <summary>A component as installed on this machine, with its library folder.</summary>
    public class InstalledComponent
    {
        public string LibraryLocation { get; }
    }
}
