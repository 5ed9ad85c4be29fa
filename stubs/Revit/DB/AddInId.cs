// Stand-in for the Revit API (Autodesk.Revit.DB.AddInId).
using System;

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        public AddInId(Guid id) { Guid = id; }
        public Guid Guid { get; }
    }
}
