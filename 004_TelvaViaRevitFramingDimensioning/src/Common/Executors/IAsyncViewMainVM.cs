using System.Collections.Generic;

namespace TelvaVia.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>The view model of a tool's menu window: its title and the actions it offers.</summary>
    public interface IAsyncViewMainVM
    {
        string Title { get; set; }

        IEnumerable<TaskAction> CreateTaskActions();
    }
}
