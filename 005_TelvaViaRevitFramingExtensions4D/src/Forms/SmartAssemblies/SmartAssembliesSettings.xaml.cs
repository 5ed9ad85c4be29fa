/*
 * Mirrors three static tool switches in check boxes: the constructor reads them once
 * InitializeComponent has created the boxes, and OK writes them back and sets DialogResult true.
 * Closing any other way leaves the statics unchanged.
 */
using System.Windows;
using TelvaVia.Revit.SmartAssemblies.TMP;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>The Smart Assemblies tool switches; OK takes them into use.</summary>
    public partial class SmartAssembliesSettings : Window
    {
        public SmartAssembliesSettings()
        {
            InitializeComponent();
            checkCloseViews.IsChecked = GLOBAL_DIMENSION_SETTINGS.CLOSE_ASSEMBLY_VIEWS;
            checkGenericModels.IsChecked = GLOBAL_DIMENSION_SETTINGS.AllowGenericModel;
            checkModeless.IsChecked = TelvaVia.Revit.SmartAssemblies.Core.AssemblyModifyForm.MODIFY_ASEMBLIES_IS_MODELESS;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // An unset (null) check box counts as false.
            GLOBAL_DIMENSION_SETTINGS.CLOSE_ASSEMBLY_VIEWS = checkCloseViews.IsChecked == true;
            GLOBAL_DIMENSION_SETTINGS.AllowGenericModel = checkGenericModels.IsChecked == true;
            TelvaVia.Revit.SmartAssemblies.Core.AssemblyModifyForm.MODIFY_ASEMBLIES_IS_MODELESS = checkModeless.IsChecked == true;
            DialogResult = true;
        }
    }
}
