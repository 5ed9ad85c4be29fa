// Stand-in for Prism.Events.IEventAggregator (Prism library): hands out one event object per event type.
namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
