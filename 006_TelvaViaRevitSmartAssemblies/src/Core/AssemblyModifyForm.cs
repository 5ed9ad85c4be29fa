/*
 * Keeps a list of elements and a grid with one row per element in the same order, so grid row i
 * always shows _rows[i]. FillRows rebuilds the grid: assemblies show their stored configuration
 * name and change state, while other elements show their mark and the document's default
 * configuration. RunChecked collects the checked elements by that index and passes them to Core to
 * update or create assemblies. It then drops the elements that now belong to an assembly and fills
 * the grid again. ShowModifyAssemblies picks the rows from the category and opens the form either
 * modeless or as a dialog.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.Extentions.Common.Controls.Modify2MenuCommands;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using Form = System.Windows.Forms.Form;

namespace TelvaVia.Revit.SmartAssemblies.Core
{
    /// <summary>
    /// Lists the model's assemblies (with whether each is up to date with its configuration) or the
    /// elements of a category that can become assemblies, and creates or updates the checked ones.
    /// Named MODIFY2_TEST_ASSEMBLIES, so the create command sees when it is open.
    /// </summary>
    public class AssemblyModifyForm : Form
    {
        /// <summary>
        /// UpdateWorkshopConfigs finds the open form by this name through
        /// FormUtilities.GetFormOpen, so the constructor must set Name to it.
        /// </summary>
        public const string FormName = "MODIFY2_TEST_ASSEMBLIES";

        /// <summary>The form stays open beside Revit instead of blocking it.</summary>
        public static bool MODIFY_ASEMBLIES_IS_MODELESS = false;

        /// <summary>
        /// Sets the caption of the name column and the text of the button, and makes RunChecked
        /// update assemblies rather than create them.
        /// </summary>
        private readonly bool _isUpdate;
        private readonly Document _document;
        private readonly ISmartDimensionsAvailableParameterFilters _parametersProvider;
        /// <summary>
        /// This list is the caller's list itself, not a copy; RunChecked removes items from it, and
        /// the grid's row order must stay the same as its order.
        /// </summary>
        private readonly List<Element> _rows;
        /// <summary>
        /// With AllowUserToAddRows off, the grid has no blank row after the ones FillRows adds.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };

        public AssemblyModifyForm(bool isUpdate, List<Element> rows, Document document, string title, ISmartDimensionsAvailableParameterFilters parametersProvider)
        {
            Name = FormName;
            Text = title;
            Width = 640;
            Height = 480;
            _isUpdate = isUpdate;
            _document = document;
            _rows = rows;
            _parametersProvider = parametersProvider;
            // The check box column must stay first, because RunChecked reads Cells[0] and FillRows
            // adds its values in the order check, name, configuration, state.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "", Width = 30 });
            _grid.Columns.Add("Name", isUpdate ? "Assembly" : "Mark");
            _grid.Columns.Add("Configuration", "Configuration");
            _grid.Columns.Add("State", "State");
            var run = new Button { Text = isUpdate ? "Update" : "Create", Dock = DockStyle.Bottom };
            run.Click += (s, e) => RunChecked();
            // The Fill grid is added before the Bottom button, so the button is docked first and
            // the grid fills the space that is left.
            Controls.Add(_grid);
            Controls.Add(run);
            // Filled here, so the grid is complete before Show or ShowDialog runs.
            FillRows();
        }

        /// <summary>Opens the form on the model's assemblies (category Assemblies) or on the category's elements that can become assemblies.</summary>
        public static void ShowModifyAssemblies(bool isUpdate, Category category, string watchTag, string title, UIApplication uiApp, Transaction transaction, ISmartDimensionsAvailableParameterFilters parametersProvider)
        {
            Document document = uiApp.ActiveUIDocument.Document;
            // The Assemblies category lists every assembly for updating; any other category is
            // narrowed to the elements that can still become assemblies.
            List<Element> rows = category.Id.IntegerValue == (int)BuiltInCategory.OST_Assemblies
                ? CollectorUtils.GetElementsOfCategory(document, BuiltInCategory.OST_Assemblies)
                : AssemblyCreationPrerequests.FilterElementsValidForAssembly(CollectorUtils.GetElementsOfCategory(document, (BuiltInCategory)category.Id.IntegerValue));
            var form = new AssemblyModifyForm(isUpdate, rows, document, title, parametersProvider) { Tag = watchTag };
            // Show returns at once and leaves Revit usable, while ShowDialog blocks until the form
            // closes.
            if (MODIFY_ASEMBLIES_IS_MODELESS)
            {
                form.Show();
            }
            else
            {
                form.ShowDialog();
            }
        }

        /// <summary>After the workshop configurations changed, an open form shows the assemblies' state again.</summary>
        public static void UpdateWorkshopConfigs()
        {
            (FormUtilities.GetFormOpen(FormName) as AssemblyModifyForm)?.FillRows();
        }

        private void FillRows()
        {
            // Cleared first, so refilling after a run or a configuration change never doubles the
            // rows.
            _grid.Rows.Clear();
            AssemblyViewConfigRepository repository = AssemblyViewConfigRepository.GetRepository(_document);
            foreach (Element element in _rows)
            {
                if (element is AssemblyInstance assembly)
                {
                    // The assembly's extended data supplies the configuration name; FillInfo then
                    // sets ChangeType from the repository and the main element, and that value is
                    // shown as the state.
                    var data = new AssemblyDataForMoifyForm { ExtendedData = AssemblyInfo.Get(assembly) };
                    data.FillInfo(repository, AssemblyUtils.GetMainElementOfAssembly(assembly));
                    _grid.Rows.Add(false, assembly.Name, data.ExtendedData.ConfigurationName, data.ChangeType.ToString());
                }
                else
                {
                    // Elements that are not assemblies yet have no state; they would be created
                    // with the default configuration.
                    _grid.Rows.Add(false, ParameterUtilsAc.GetMark(element), repository.DefaultConfigInfo.ConfigurationName, "");
                }
            }
        }

        private void RunChecked()
        {
            // Row i's check box decides whether _rows[i] is chosen; a null or false cell counts as
            // unchecked.
            List<Element> chosen = _rows.Where((e, i) => _grid.Rows[i].Cells[0].Value is bool b && b).ToList();
            if (chosen.Count == 0)
            {
                return;
            }
            // A cancelled run needs no clean-up here, so the handler does nothing.
            Action<object, EventArgs> onCanceled = (s, e) => { };
            if (_isUpdate)
            {
                // In update mode every row must be an AssemblyInstance; Cast throws on any other
                // element.
                Core.UpdateAssebliesList(chosen.Cast<AssemblyInstance>().ToList(), onCanceled, _parametersProvider);
            }
            else
            {
                Core.CreateAssembliesFormList((DefaultWorkShopmanager)AssemblyViewConfigRepository.GetDefaultConfig(_document), chosen, _document, _parametersProvider, onCanceled);
            }
            // Example: after creating from elements A and B, both now have a valid
            // AssemblyInstanceId, so they leave the list, while unchecked C stays and assembly
            // rows are kept.
            _rows.RemoveAll(e => !(e is AssemblyInstance) && e.AssemblyInstanceId != ElementId.InvalidElementId);
            FillRows();
        }
    }
}
