// Stand-in for the Revit API (Autodesk.Revit.DB): a transaction keeps its status; rolled back, it undoes what was done since Start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Transaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        public Transaction(Document document) : this(document, "") { }
        public Transaction(Document document, string name) { this.document = document; Name = name; }
        public string Name { get; set; }
        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status == TransactionStatus.Started;
        public TransactionStatus Start(string name) { Name = name; return Start(); }
        public TransactionStatus Start()
        {
            if (status == TransactionStatus.Started || document.OpenTransaction != null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction is already open.");
            if (string.IsNullOrEmpty(Name)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction must have a name.");
            document.OpenTransaction = this;
            undo = document.Mark();
            addedBefore = new System.Collections.Generic.HashSet<long>(document.Added);
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() { if (status == TransactionStatus.Started) RunUpdaters(); return End(TransactionStatus.Committed); }
        public TransactionStatus RollBack()
        {
            if (status == TransactionStatus.Started) undo();
            return End(TransactionStatus.RolledBack);
        }
        private Action undo;
        private TransactionStatus End(TransactionStatus end)
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            if (document.OpenTransaction == this) document.OpenTransaction = null;
            return status = end;
        }
        public FailureHandlingOptions GetFailureHandlingOptions() => new FailureHandlingOptions();
        /// <summary>
        /// Does nothing here; Revit uses these options for failures raised at commit.
        /// </summary>
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }

        private HashSet<long> addedBefore = new HashSet<long>();

        private void RunUpdaters() => UpdaterRegistry.Run(document, document.Added.Where(id => !addedBefore.Contains(id)).ToList());
    }
}
