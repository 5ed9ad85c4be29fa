// Stand-in for the Revit API (Autodesk.Revit.DB.Opening).
namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        /// <summary>The element the opening is cut in.</summary>
        public Element Host => Document?.GetElement(HostId);
    }
}
