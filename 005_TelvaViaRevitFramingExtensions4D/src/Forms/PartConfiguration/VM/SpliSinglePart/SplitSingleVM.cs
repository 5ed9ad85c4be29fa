/*
 * Opens at most one modeless split-part window with this object as its data context. Before the
 * window opens, the horizontal sheathing direction is restored from a stored XML file. The static
 * form field is the only record that the window is open: ShowSpliPartForm refuses to open another
 * while it is set, and the Closing handler clears it. On closing, an Escape key press is
 * simulated.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Tallenex.Mui;
using Localization = Tallenex.Mui.Localization;
using TelvaVia.Common.UI; 
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View; 
using TelvaVia.Revit.WPFStyles.Base;
using TelvaVia.Utilities.AppDomainUtils;
using WindowsInput;
using WindowsInput.Native;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.SpliSinglePart
{
    public class SplitSingleVM
    {
        private HorizontalSheathingDirection horizontalSheatingPlacementDirection;

        /// <summary>
        /// Static, so it is shared by every instance; each assignment through the instance property
        /// also updates it.
        /// </summary>
        [XmlIgnore] public static HorizontalSheathingDirection LastPickedHorizontalSheatingPlacementDirection;

        public HorizontalSheathingDirection HorizontalSheatingPlacementDirection
        {
            get => horizontalSheatingPlacementDirection;
            set
            {
                horizontalSheatingPlacementDirection = value;
                LastPickedHorizontalSheatingPlacementDirection = value;
            }

        }

        /// <summary>
        /// Each read creates a new command, and the command expects the window to close as its
        /// parameter.
        /// </summary>
        [XmlIgnore] public ICommand CloseCommand => new RelayCommandWithRS(o => { ((Window)o).Close(); });
        [XmlIgnore] public static SpliSinglePartForm modelessSplitForm;

        public bool ShowSpliPartForm()
        {
            if (!IsFormShowing())
            {
                try
                {
                    // Only the direction is taken from the stored object. Any failure while
                    // reading is swallowed, so the window still opens with the current direction.
                    var stored = ApplicationData.DeserializeXml(typeof(SplitSingleVM), "SplitSingleWindowDataSettings.xml");
                    if (stored != null)
                    {
                        // Going through the property setter also records the value as the last
                        // picked direction.
                        HorizontalSheatingPlacementDirection = ((SplitSingleVM)stored).HorizontalSheatingPlacementDirection;
                    }
                }
                catch
                {
                    ;
                }

                modelessSplitForm = new SpliSinglePartForm();
                modelessSplitForm.DataContext = this;

                modelessSplitForm.Title = Localization.GetString("globalMessageSelectPartToSplit");
                RevitOwnerWindowHandler.SetOwner(modelessSplitForm);
                ConfigurabelWindowSettingsAutomatic.BindWindowSettingsToFile(modelessSplitForm, "SplitSingleWindowSettings.xml");


                // Without this handler the static field would stay set and the window could never
                // be reopened.
                modelessSplitForm.Closing += FormClosing;
                // Keeps the window above others without taking focus when it appears.
                modelessSplitForm.Topmost = true;
                modelessSplitForm.ShowActivated = false;


                // Show returns at once because the window is modeless; true means a new window was
                // opened.
                modelessSplitForm.Show();
                return true;
            }

            return false;
        }

        public static bool IsFormShowing()
        {
            return modelessSplitForm != null;
        }

        public void Close()
        {
            if (IsFormShowing()) modelessSplitForm.Close();
        }

        public void FormClosing(object sender, CancelEventArgs e)
        {
            try
            {
                var win = (Window)(sender);
                // Cleared before the key simulation, so a failure there still leaves the form
                // marked as closed.
                modelessSplitForm = null;

                var sim = new InputSimulator();
                // Sends Escape through system-level input simulation; any exception here is
                // swallowed.
                sim.Keyboard.KeyPress(VirtualKeyCode.ESCAPE);
            }

            catch
            {
                ;
            }
        }
    }
}
