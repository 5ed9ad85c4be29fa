using Autodesk.Revit.DB;
using TelvaVia.Common.ValueProviders.Interfaces;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>What a tool works with: the view it works in and where its messages go.</summary>
    public partial class ItemsProvider
    {
        public ItemsProvider(IValueProvider<View> viewProvider, IMessenger messenger)
        {
            ViewProvider = viewProvider;
            Messenger = messenger;
        }

        public IValueProvider<View> ViewProvider { get; }
        public IMessenger Messenger { get; }
    }
}
