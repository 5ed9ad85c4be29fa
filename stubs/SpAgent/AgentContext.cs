// Stand-in for the Sp.Agent licensing runtime (Sp.Agent.Configuration.AgentContext).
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
            /// <summary>
            /// This is always false here, where the licensing runtime answers from an installed
            /// licence.
            /// </summary>
            public bool IsLicensed() => false;
        }
    }
}
