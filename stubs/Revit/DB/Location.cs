// Stand-in for the Revit API (Autodesk.Revit.DB.Location).
namespace Autodesk.Revit.DB
{
    public abstract class Location
    {
        public Element Owner { get; internal set; }
        public abstract bool Move(XYZ translation);
        protected void Changed() { if (Owner != null) Owner.Document?.MarkModified(Owner.Id); }
    }
}
