/*
 * WPF user control whose code-behind only loads its XAML-defined layout when it is constructed.
 */
#region Namespaces
using System.Windows;
using System.Windows.Controls;


#region Framework

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;


#endregion

#endregion


namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Services.Parameters.AssemblyDimensions {
    /// <summary>
    /// Interaction logic for CalculateAssemblyDimensionsSettings.xaml
    /// </summary>
    public partial class CalculateAssemblyDimensionsSettings : UserControl {
        public CalculateAssemblyDimensionsSettings() {
            // InitializeComponent is generated from the XAML and builds the child controls, so any
            // code that uses those controls must come after this call.
            InitializeComponent();
        }
    }
}
