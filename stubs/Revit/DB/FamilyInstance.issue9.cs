// Stand-in for the Revit API (Autodesk.Revit.DB.FamilyInstance.HostFace): the face a face-based instance is placed on.
namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        /// <summary>The reference of the host face a face-based instance sits on; null for others.</summary>
        public Reference HostFace { get; set; }
    }
}
