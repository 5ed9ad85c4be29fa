// Stand-in for the Revit API (Autodesk.Revit.Exceptions.ArgumentException).
namespace Autodesk.Revit.Exceptions
{
    public class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }
}
