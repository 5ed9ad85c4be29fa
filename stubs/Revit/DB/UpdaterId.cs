// Stand-in for the Revit API (Autodesk.Revit.DB.UpdaterId): an updater's id, the add-in's id and the
// updater's own Guid; two ids are equal when their Guids are.
using System;

namespace Autodesk.Revit.DB
{
    public class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid guid) { AddInId = addInId; Guid = guid; }
        public AddInId AddInId { get; }
        public Guid Guid { get; }
        public override bool Equals(object obj) => obj is UpdaterId o && o.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
    }
}
