using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.TemplateProject
{
    /// <summary>Assembly sheets are decorated from the template project, which must suit the running Revit.</summary>
    public static class SheetTemplateDecorator
    {
        /// <summary>Cancelled when a template project is set but can't be used in this Revit version; Succeeded otherwise.</summary>
        public static Result CheckIfTempleteProjectIsInCurrentRevitVersion()
        {
            string path = ConfigureRevitTemplateFilesConfig.GetSettings(false)?.GetSelectedPath() ?? "";
            if (path == "" || RvtFileInCurrentRevitVersionValidator.Validate(path))
            {
                return Result.Succeeded;
            }
            TaskDialog.Show("Template project", "The template project \"" + path + "\" can't be used in this Revit version. Save it in this version or choose another one.");
            return Result.Cancelled;
        }
    }
}
