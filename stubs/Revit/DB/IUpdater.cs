// Stand-in for the Revit API (Autodesk.Revit.DB.IUpdater): a dynamic-model updater, run by UpdaterRegistry
// when a transaction that changed elements of its triggers commits.
namespace Autodesk.Revit.DB
{
    public interface IUpdater
    {
        void Execute(UpdaterData data);
        UpdaterId GetUpdaterId();
        ChangePriority GetChangePriority();
        string GetUpdaterName();
        string GetAdditionalInformation();
    }
}
