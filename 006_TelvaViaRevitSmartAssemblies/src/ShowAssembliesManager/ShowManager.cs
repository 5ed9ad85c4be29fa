/*
 * Gathers the active document's assemblies sorted by name into a list box on a topmost form;
 * choosing an item replaces the Revit selection with that assembly.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.SmartAssemblies.ShowAssembliesManager
{
    /// <summary>
    /// A floating list of the model's assemblies; picking one selects it in the model.
    /// </summary>
    public class ShowManager
    {
        public void ShowFloatingMenu(UIApplication uiApp, string title)
        {
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            var assemblies = CollectorUtils.GetElementsOfCategory(uiDoc.Document, BuiltInCategory.OST_Assemblies)
                .OfType<AssemblyInstance>().OrderBy(a => a.Name).ToList();
            // DisplayMember shows each item's Name while the item itself stays the
            // AssemblyInstance, which the handler reads back.
            var list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
            list.Items.AddRange(assemblies.Cast<object>().ToArray());
            list.SelectedIndexChanged += (s, e) =>
            {
                if (list.SelectedItem is AssemblyInstance assembly)
                    uiDoc.Selection.SetElementIds(new[] { assembly.Id });
            };
            var menu = new Form { Text = title, TopMost = true, Width = 300, Height = 400 };
            menu.Controls.Add(list);
            // Show is modeless and returns at once; the handler keeps uiDoc, so later picks act on
            // the document that was active when the menu opened.
            menu.Show();
        }
    }
}
