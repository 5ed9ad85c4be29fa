using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The role an assembly view was made for, kept in the view's extensible storage.</summary>
    public class AssemblyViewInfo
    {
        public RevitAssemblyViewType ViewType { get; set; }

        public void Persist(View view)
        {
            AssemblyPersistance.Persist(view, this, AssemblyPersistance.ViewInfoFieldName);
        }

        /// <summary>Null for a view that keeps no role.</summary>
        public static AssemblyViewInfo GetPersisted(View view)
        {
            return AssemblyPersistance.Get<AssemblyViewInfo>(view, AssemblyPersistance.ViewInfoFieldName);
        }
    }
}
