// Stand-in for the Revit API (Autodesk.Revit.DB.FailureHandlingOptions).
namespace Autodesk.Revit.DB
{
    public class FailureHandlingOptions
    {
        public FailureHandlingOptions SetClearAfterRollback(bool v) => this;
        public FailureHandlingOptions SetDelayedMiniWarnings(bool v) => this;
    }
}
