using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The role an assembly view was made for, as kept on the view (its "Assembly View Type").</summary>
    public class AssemblyViewInfo
    {
        public RevitAssemblyViewType ViewType { get; set; }

        /// <summary>Null for a view that keeps no role.</summary>
        public static AssemblyViewInfo GetPersisted(View view)
        {
            var type = view.GetViewType();
            return type == RevitAssemblyViewType.Nothing ? null : new AssemblyViewInfo { ViewType = type };
        }
    }
}
