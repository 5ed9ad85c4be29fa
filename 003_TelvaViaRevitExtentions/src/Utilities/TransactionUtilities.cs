using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.Utilities
{
    public static class TransactionUtilities
    {
        /// <summary>Stores what the transaction did and opens it again under the same name; with none, there is nothing to do.</summary>
        public static void CommitAndStartAgain(Transaction transaction)
        {
            if (transaction == null) return;
            transaction.Commit();
            transaction.Start();
        }
    }
}
