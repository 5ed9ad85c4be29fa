// Stand-in for the Revit API (Autodesk.Revit.Exceptions.ArgumentsInconsistentException).
namespace Autodesk.Revit.Exceptions
{
    public class ArgumentsInconsistentException : ApplicationException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }
}
