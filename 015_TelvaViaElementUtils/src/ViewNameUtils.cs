using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils
{
    public static class ViewNameUtils
    {
        /// <summary>Renames the view; a name another view of the document has is refused, as Revit does.</summary>
        public static void SetViewName(this View view, string name)
        {
            bool taken = new FilteredElementCollector(view.Document).OfClass(typeof(View)).Cast<View>()
                .Any(v => v.Id != view.Id && v.Name == name);
            if (taken)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The name \"" + name + "\" is already in use.");
            view.Name = name;
        }

        public static string GetViewName(this View view)
        {
            return view.Name;
        }
    }
}
