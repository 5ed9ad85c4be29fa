// Stand-in for the Revit API (Autodesk.Revit.DB.AssemblyInstance): an assembly whose members are the
// elements that carry its id in AssemblyInstanceId.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class AssemblyInstance : Element
    {
        public AssemblyInstance() { Category = Category.Of(BuiltInCategory.OST_Assemblies); }

        public ICollection<ElementId> GetMemberIds() =>
            Document.Elements.Where(e => e.AssemblyInstanceId == Id).Select(e => e.Id).ToList();
    }
}
