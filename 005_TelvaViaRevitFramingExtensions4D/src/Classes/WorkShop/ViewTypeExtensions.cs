using System;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public static class ViewTypeExtensions
    {
        /// <summary>
        /// Name of the view parameter holding the view's role in its assembly.
        /// </summary>
        public const string AssemblyViewTypeParameter = "Assembly View Type";

        /// <summary>
        /// The view's role in its assembly, Nothing when it has none.
        /// </summary>
        public static RevitAssemblyViewType GetViewType(this View view)
        {
            var value = view?.LookupParameter(AssemblyViewTypeParameter)?.AsString();
            return Enum.TryParse(value, out RevitAssemblyViewType type) ? type : RevitAssemblyViewType.Nothing;
        }
    }
}
