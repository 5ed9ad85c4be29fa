using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.Utilities
{
    public static class TransactionUtilities
    {
        /// <summary>Stores what the transaction did and opens it again under the same name.</summary>
        public static void CommitAndStartAgain(Transaction transaction)
        {
            transaction.Commit();
            transaction.Start();
        }
    }
}
