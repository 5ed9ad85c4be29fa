/*
 * Exercises the localized UI layer in three ways. A manager loaded for a resource and a language
 * answers known keys and gives null for unknown ones. Controls show looked-up texts, built from
 * MuiName, arguments and a format. The exception form shows the exception and hides itself when
 * Close is clicked.
 */
using System;
using Form = System.Windows.Forms.Form;
using Tallenex.Mui;
using Tallenex.Mui.Forms;
using Tallenex.Mui.Inner;
using Xunit;

namespace TelvaVia.Tests
{
    public class MuiTests
    {
        [Fact]
        public void MuiManagerLoader_reads_known_key_in_its_language_and_null_for_unknown()
        {
            var manager = new MuiManagerLoader().CreateManager("Ac.Mui.MuiResource", "de");
            Assert.Equal("Error", manager.GetMuiString("MuiMessageBox_Error_Caption"));
            Assert.Null(manager.GetMuiString("NoSuchKey"));
        }

        [Fact]
        public void Mui_control_text_comes_from_its_MuiName_args_and_format()
        {
            // Only Names are set, yet after Show the form and both controls read texts other than
            // their designed "designed".
            using (var form = new MuiForm { Name = "MuiInputDialog" })
            {
                var label = new MuiLabel { Name = "LabelText", Text = "designed" };
                var button = new MuiButton { Name = "ButtonOK", Text = "designed" };
                form.Controls.Add(label);
                form.Controls.Add(button);
                form.Show();

                Assert.Equal("Input", form.Text);
                Assert.Equal("Enter a value:", label.Text);
                Assert.Equal("OK", button.Text);

                // Setting MuiName, both arguments and MuiFormat updates the text at once: 1 and 5
                // are filled into the looked-up string, and the format wraps it in brackets.
                label.MuiName = "MyGui_Error_CheckNumberLimits";
                label.MuiArg0 = "1";
                label.MuiArg1 = "5";
                label.MuiFormat = "[{0}]";
                Assert.Equal("[The value must be between 1 and 5.]", label.Text);

                // An unknown key keeps the previous text rather than blanking it.
                label.MuiName = "NoSuchKey";
                Assert.Equal("[The value must be between 1 and 5.]", label.Text);
                form.Close();
            }
        }

        [Fact]
        public void Exception_handler_form_shows_the_exception_text()
        {
            var ex = new InvalidOperationException("test failure");
            using (var form = new MuiExceptionHandlerForm(ex))
            {
                form.Show();
                Assert.Contains("test failure", form.RichTextBox1.Text);
                Assert.Contains("InvalidOperationException", form.RichTextBox1.Text);
                Assert.Equal("Close", form.ButtonClose.Text);
                // Clicking Close leaves the form no longer visible.
                form.ButtonClose.PerformClick();
                Assert.False(form.Visible);
            }
        }
    }
}
