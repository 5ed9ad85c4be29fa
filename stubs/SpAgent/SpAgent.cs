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
            return new RefusingAgentContext();
        }

        private sealed class RefusingAgentContext : Sp.Agent.IAgentContext
        {
            public Sp.Agent.IProductContext ProductContextFor(string productName, string productVersion)
            {
                return new RefusingProductContext();
            }
        }

        private sealed class RefusingProductContext : Sp.Agent.IProductContext
        {
            public bool IsLicensed() => false;
        }
    }
}
