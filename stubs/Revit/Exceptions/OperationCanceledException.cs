// Stand-in for the Revit API (Autodesk.Revit.Exceptions.OperationCanceledException).
namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() : base("The user aborted the pick operation.") { }
    }
}
