// Stand-in for the Sp.Agent licensing runtime (Sp.Agent.IAgentContext).
namespace Sp.Agent
{
    public interface IAgentContext
    {
        IProductContext ProductContextFor(string productName, string productVersion);
    }
}
