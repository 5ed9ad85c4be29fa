// Stand-in for the Sp.Agent licensing runtime (Sp.Agent, Sp.Agent.Configuration). It stands in for a
// licence server that grants nothing: every product context it hands out refuses its licence.
namespace Sp.Agent
{
    public interface IAgentContext
    {
        IProductContext ProductContextFor(string productName, string productVersion);
    }

    public interface IProductContext
    {
        string ProductName { get; }
        string ProductVersion { get; }

        /// <summary>Whether a valid licence is installed for this product: never, here.</summary>
        bool IsLicensed();
    }
}

namespace Sp.Agent.Configuration
{
    public static class AgentContext
    {
        public static Sp.Agent.IAgentContext For(string permutationShortId)
        {
            return new RefusingAgentContext(permutationShortId);
        }

        private sealed class RefusingAgentContext : Sp.Agent.IAgentContext
        {
            private readonly string permutation;
            public RefusingAgentContext(string permutation) { this.permutation = permutation; }
            public Sp.Agent.IProductContext ProductContextFor(string productName, string productVersion)
            {
                return new RefusingProductContext(productName, productVersion);
            }
        }

        private sealed class RefusingProductContext : Sp.Agent.IProductContext
        {
            public RefusingProductContext(string name, string version) { ProductName = name; ProductVersion = version; }
            public string ProductName { get; }
            public string ProductVersion { get; }
            public bool IsLicensed() => false;
        }
    }
}
