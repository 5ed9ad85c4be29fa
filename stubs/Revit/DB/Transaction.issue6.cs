// Stand-in for the Revit API (Autodesk.Revit.DB.Transaction): the ids added while it is open, for the
// updaters that run when it commits.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Transaction
    {
        private HashSet<long> addedBefore = new HashSet<long>();

        private void RunUpdaters() => UpdaterRegistry.Run(document, document.Added.Where(id => !addedBefore.Contains(id)).ToList());
    }
}
