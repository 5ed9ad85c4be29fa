// Stand-in for the Revit API (Autodesk.Revit.UI.ExternalEvent): how a modeless window runs Revit API work.
// Create is called while a command runs; Raise runs the handler with Revit's UIApplication, as Revit does once
// the command that opened the window has returned (here at once: the command has returned by then).
using System;

namespace Autodesk.Revit.UI
{
    public class ExternalEvent : IDisposable
    {
        private IExternalEventHandler handler;
        private readonly UIApplication application;

        private ExternalEvent(IExternalEventHandler handler, UIApplication application)
        {
            this.handler = handler;
            this.application = application;
        }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            return new ExternalEvent(handler, UIApplication.Current);
        }

        public ExternalEventRequest Raise()
        {
            if (handler == null) return ExternalEventRequest.Denied;
            handler.Execute(application);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { handler = null; }
    }
}
