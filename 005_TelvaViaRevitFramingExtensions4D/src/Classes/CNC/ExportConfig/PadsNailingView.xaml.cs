/*
 * Code-behind that only loads the XAML-declared control.
 */
using System.Windows.Controls;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// PadsNailingView.xaml 的交互逻辑
    /// </summary>
    public partial class PadsNailingView : UserControl
    {
        public PadsNailingView()
        {
            // Named elements are null until this runs.
            InitializeComponent();
        }

    }
}
