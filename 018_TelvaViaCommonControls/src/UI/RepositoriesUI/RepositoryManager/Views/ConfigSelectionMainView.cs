using System.Windows.Forms;

namespace TelvaVia.CommonControls.UI.RepositoriesUI.RepositoryManager.Views
{
    /// <summary>
    /// A dialog to pick one configuration out of a list (filled by ConfigSelectionMainVM, its
    /// DataContext). A Windows Forms dialog, so the code that shows it also runs where WPF does not.
    /// </summary>
    public class ConfigSelectionMainView : Form
    {
        public ComboBox configurations = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ConfigSelectionMainView()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(ok);
            Controls.Add(configurations);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterScreen;
            Height = 120;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public object DataContext { get; set; }

        /// <summary>True when the user confirmed the choice.</summary>
        public new bool? ShowDialog()
        {
            return base.ShowDialog() == DialogResult.OK;
        }
    }
}
