/*
 * Opens a modal window with a property grid over the stored rebar image options, and saves them
 * only when OK closes it.
 */
using System.Windows.Forms;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars.Options
{
    /// <summary>Shows the rebar image options for editing; OK saves them for the next images.</summary>
    public static class ImageGeneratorOptionsSevice
    {
        public static void ShowConfigurationWindow()
        {
            var provider = new RebarImageOptionsProvider();
            var options = provider.Get();
            using (var form = new Form { Text = "Rebar Images Options", Width = 420, Height = 480, StartPosition = FormStartPosition.CenterScreen })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // The grid edits the options object directly. It is added before the bottom-docked
                // button so the button is laid out first and the grid fills the rest.
                form.Controls.Add(new PropertyGrid { SelectedObject = options, Dock = DockStyle.Fill });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                // Closing any other way leaves the stored options unchanged.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    provider.Save(options);
                }
            }
        }
    }
}
