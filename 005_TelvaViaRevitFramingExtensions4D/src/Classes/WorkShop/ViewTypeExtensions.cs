using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public static class ViewTypeExtensions
    {
        /// <summary>
        /// The view's role in its assembly, Nothing when it has none.
        /// </summary>
        public static RevitAssemblyViewType GetViewType(this View view)
        {
            return AssemblyViewInfo.GetPersisted(view)?.ViewType ?? RevitAssemblyViewType.Nothing;
        }
    }
}
