/*
 * Lets an assembly instance be asked for its views and sheets directly, by handing it to
 * CollectorUtils.GetAllAssemblyViews as an extension method.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.ExtensionsMetods
{
    public static class AssemblyInstanceExtensions
    {
        /// <summary>The views and sheets made for the assembly.</summary>
        public static List<View> GetAllAssemblyViews(this AssemblyInstance assembly)
        {
            return CollectorUtils.GetAllAssemblyViews(assembly);
        }
    }
}
