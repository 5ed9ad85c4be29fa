// Stand-in for the Revit API (Autodesk.Revit.Exceptions.ApplicationException).
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.Exception
    {
        public ApplicationException(string message) : base(message) { }
    }
}
