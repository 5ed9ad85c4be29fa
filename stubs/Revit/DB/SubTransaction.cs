// Stand-in for the Revit API (Autodesk.Revit.DB.SubTransaction).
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
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() => status = TransactionStatus.Committed;
        public TransactionStatus RollBack() => status = TransactionStatus.RolledBack;
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }
}
