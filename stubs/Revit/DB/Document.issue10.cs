// Stand-in for the Revit API (Autodesk.Revit.DB.Document): the document's settings (its categories) and
// its display unit system.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum DisplayUnit { METRIC, IMPERIAL }

    public partial class Document
    {
        private Settings settings;
        public Settings Settings => settings ?? (settings = new Settings());
        public DisplayUnit DisplayUnitSystem { get; set; } = DisplayUnit.METRIC;
    }

    public partial class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public partial class Categories
    {
        public Category this[BuiltInCategory category] => Category.Of(category);
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        /// <summary>The path of the shared parameters file the application uses.</summary>
        public string SharedParametersFilename { get; set; } = "";
    }
}
