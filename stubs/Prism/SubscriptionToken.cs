// Stand-in for Prism (Prism.Events.SubscriptionToken).
namespace Prism.Events
{
    public sealed class SubscriptionToken
    {
    }
}
