using Autodesk.Revit.DB.Structure;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Utils
{
    public static class StudTypeUtilities
    {
        /// <summary>
        /// The user text naming a stud type: the one given for the configuration type and material
        /// first, then for the material, then for the stud type alone; empty when there is none.
        /// </summary>
        public static string GetEnumName(StudType st, ConfigurationType ct, StructuralMaterialType mt, string tabTag)
        {
            string key = "enumStudType" + st;
            foreach (string name in new[] { key + ct + mt, key + mt, key })
            {
                string text = FramingLocalizationUtils.GetString(name, "");
                if (!string.IsNullOrWhiteSpace(text))
                    return text;
            }
            return "";
        }
    }
}
