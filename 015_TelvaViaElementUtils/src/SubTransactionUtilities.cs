using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    /// <summary>Sub-transactions that tolerate being ended twice (a rollback followed by a commit).</summary>
    public static class SubTransactionUtilities
    {
        public static SubTransaction Start(Document doc)
        {
            var st = new SubTransaction(doc);
            st.Start();
            return st;
        }

        /// <summary>Commits the sub-transaction if it is still open.</summary>
        public static void Commit(SubTransaction st)
        {
            if (st != null && st.GetStatus() == TransactionStatus.Started)
                st.Commit();
        }

        /// <summary>Rolls the sub-transaction back if it is still open.</summary>
        public static void RollBack(SubTransaction st)
        {
            if (st != null && st.GetStatus() == TransactionStatus.Started)
                st.RollBack();
        }
    }
}
