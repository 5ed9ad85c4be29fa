using System.Linq;
using System.Windows.Forms;

namespace TelvaVia.Revit.Extentions.Common.Controls.Modify2MenuCommands
{
    public static class FormUtilities
    {
        /// <summary>The open form of that name, or null.</summary>
        public static Form GetFormOpen(string formName)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == formName);
        }
    }
}
