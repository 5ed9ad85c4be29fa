// Stand-in for the Revit API (Autodesk.Revit.Exceptions.ModificationOutsideTransactionException): what Revit
// throws when a document is changed while no transaction is open on it.
namespace Autodesk.Revit.Exceptions
{
    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException(string message) : base(message) { }
    }
}
