// Stand-in for the Revit API (Autodesk.Revit.DB.TransactionGroup): rolled back, it undoes what its transactions did.
using System;

namespace Autodesk.Revit.DB
{
    public class TransactionGroup : IDisposable
    {
        private TransactionStatus status = TransactionStatus.Uninitialized;
        public TransactionGroup(Document document) : this(document, "") { }
        public TransactionGroup(Document document, string name) { Document = document; Name = name; }
        public Document Document { get; }
        public string Name { get; set; }
        public TransactionStatus Start(string name) { Name = name; return Start(); }
        public TransactionStatus Start()
        {
            undo = Document.Mark();
            return status = TransactionStatus.Started;
        }
        private Action undo;
        public TransactionStatus Assimilate() => status = TransactionStatus.Committed;
        public TransactionStatus RollBack()
        {
            if (status == TransactionStatus.Started) undo();
            return status = TransactionStatus.RolledBack;
        }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }
}
