using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public partial class AssemblyViewConfig
    {
        /// <summary>
        /// The views of the assembly that go on its sheet: those of the configured views that are
        /// created as assembly views (named "assembly name - view name"), in the configuration's order.
        /// </summary>
        public List<View> GetAllViewsToCopyToNewSheet(AssemblyInstance assembly, List<View> views)
        {
            var result = new List<View>();
            foreach (AssemblyViewConfigItem item in AssemblyViewConfigItems.Where(i => i.CreateView))
            {
                result.AddRange(views.Where(v => !(v is ViewSheet) && v.Name == assembly.Name + " - " + item.ViewName && !result.Contains(v)));
            }
            return result;
        }
    }
}
