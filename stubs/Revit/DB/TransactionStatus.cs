// Stand-in for the Revit API (Autodesk.Revit.DB.TransactionStatus).
namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }
}
