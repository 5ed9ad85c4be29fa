// Stand-in for the Revit API (Autodesk.Revit.Exceptions.InvalidOperationException).
namespace Autodesk.Revit.Exceptions
{
    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }
}
