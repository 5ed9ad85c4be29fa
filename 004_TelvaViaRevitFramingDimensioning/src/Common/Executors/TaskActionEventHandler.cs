using System;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>
    /// Runs the actions clicked in a tool's panel through an external event: the panel stays open
    /// after the command that opened it has returned, and Revit then runs API work only that way.
    /// Made while that command runs, as Revit requires of an external event.
    /// </summary>
    public class TaskActionEventHandler : IExternalEventHandler, IDisposable
    {
        private readonly ExternalEvent _externalEvent;
        private TaskAction _action;

        public TaskActionEventHandler()
        {
            _externalEvent = ExternalEvent.Create(this);
        }

        /// <summary>A click on the action's button: Revit runs it as soon as it can.</summary>
        public ExternalEventRequest Raise(TaskAction action)
        {
            _action = action;
            return _externalEvent.Raise();
        }

        public void Execute(UIApplication app)
        {
            _action?.Execute(app);
        }

        public string GetName()
        {
            return _action?.Name ?? nameof(TaskActionEventHandler);
        }

        public void Dispose()
        {
            _externalEvent.Dispose();
        }
    }
}
