using System.Windows;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// The small window shown while one part is picked to split: the direction horizontal
    /// sheathing is laid in, and a button that closes it.
    /// </summary>
    public partial class SpliSinglePartForm : Window
    {
        public SpliSinglePartForm()
        {
            InitializeComponent();
        }
    }
}
