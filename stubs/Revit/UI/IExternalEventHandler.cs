// Stand-in for the Revit API (Autodesk.Revit.UI.IExternalEventHandler): the work a modeless window asks Revit
// to run through an ExternalEvent, with the UIApplication, once no command is running.
namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }
}
