// Stand-in for the Sp.Agent licensing runtime (Sp.Agent.IProductContext).
namespace Sp.Agent
{
    public interface IProductContext
    {
        /// <summary>Whether a valid licence is installed for this product: never, here.</summary>
        bool IsLicensed();
    }
}
