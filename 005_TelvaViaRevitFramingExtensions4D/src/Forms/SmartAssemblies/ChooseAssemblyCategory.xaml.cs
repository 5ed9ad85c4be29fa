using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// One button per category found in the model, and "Select" to pick an element; RESULT is the
    /// pressed button's tag, empty when the window is closed.
    /// </summary>
    public partial class ChooseAssemblyCategory : Window
    {
        public ChooseAssemblyCategory(AvailableCategoriesInModel categories, ImageSource icon)
        {
            InitializeComponent();
            DataContext = categories;
            Icon = icon;
        }

        public string RESULT { get; private set; } = "";

        private void Category_Click(object sender, RoutedEventArgs e)
        {
            RESULT = (e.OriginalSource as Button)?.Tag as string ?? "";
            Close();
        }
    }
}
