// Stand-in for the Revit API (Autodesk.Revit.DB.SubTransaction): rolled back, it undoes what was done since Start.
using System;

namespace Autodesk.Revit.DB
{
    public class SubTransaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        public SubTransaction(Document document) { this.document = document; }
        public TransactionStatus GetStatus() => status;
        public TransactionStatus Start()
        {
            if (document.OpenTransaction == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A sub-transaction needs an open transaction.");
            undo = document.Mark();
            return status = TransactionStatus.Started;
        }
        private Action undo;
        public TransactionStatus Commit() => status = TransactionStatus.Committed;
        public TransactionStatus RollBack()
        {
            if (status == TransactionStatus.Started) undo();
            return status = TransactionStatus.RolledBack;
        }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }
}
