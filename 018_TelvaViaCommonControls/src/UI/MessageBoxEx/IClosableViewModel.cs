using System;

namespace TelvaVia.CommonControls.UI.MessageBoxEx
{
    /// <summary>A view model that can ask its view to close.</summary>
    public interface IClosableViewModel
    {
        event Action CloseEvent;
    }
}
