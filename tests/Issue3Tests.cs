using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Tallenex.Revit.Libs;
using Form = System.Windows.Forms.Form;
using Tallenex.Mui;
using Tallenex.Mui.Forms;
using Tallenex.Mui.Inner;
using Xunit;

namespace TelvaVia.Tests
{
    public class Issue3Tests
    {
        [Fact]
        public void Localization_reads_known_key_in_set_language_and_default_for_unknown()
        {
            Localization.Language = "en";
            Assert.Equal("Cancelling...", Localization.GetString("MuiProgressFormThreaded_ButtonCancel_Cancelling", "x"));
            Assert.Equal("fallback", Localization.GetString("NoSuchKey_issue3", "fallback"));
            Assert.Equal("NoSuchKey_issue3", Localization.GetString("NoSuchKey_issue3"));

            var manager = new MuiManagerLoader().CreateManager("Ac.Mui.MuiResource", "de");
            Assert.Equal("Error", manager.GetMuiString("MuiMessageBox_Error_Caption"));
            Assert.Null(manager.GetMuiString("NoSuchKey_issue3"));
        }

        [Fact]
        public void Mui_control_text_comes_from_its_MuiName_args_and_format()
        {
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

                label.MuiName = "MyGui_Error_CheckNumberLimits";
                label.MuiArg0 = "1";
                label.MuiArg1 = "5";
                label.MuiFormat = "[{0}]";
                Assert.Equal("[The value must be between 1 and 5.]", label.Text);

                label.MuiName = "NoSuchKey_issue3";
                Assert.Equal("[The value must be between 1 and 5.]", label.Text);
                form.Close();
            }
        }

        [Fact]
        public void Exception_handler_form_shows_the_exception_text()
        {
            var ex = new InvalidOperationException("issue3 failure");
            using (var form = new MuiExceptionHandlerForm(ex))
            {
                form.Show();
                Assert.Contains("issue3 failure", form.RichTextBox1.Text);
                Assert.Contains("InvalidOperationException", form.RichTextBox1.Text);
                Assert.Equal("Close", form.ButtonClose.Text);
                form.ButtonClose.PerformClick();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void MyParameter_sets_and_reads_by_name_alternative_name_and_builtin_and_checks_values()
        {
            var doc = new Document();
            new Transaction(doc, "Test").Start();
            var beam = doc.AddElement(new FamilyInstance());
            beam.AddParameter("Roof Pitch", StorageType.Double).Definition.ParameterType = ParameterType.Angle;
            beam.AddParameter("Plies", StorageType.Integer);
            beam.AddParameter("Mark", StorageType.String, BuiltInParameter.ALL_MODEL_MARK);

            MyParameter.SetValue(beam, "Roof Pitch", 0.5);
            MyParameter.SetValue(beam, "Plies", 2.6);
            MyParameter.SetValue(beam, BuiltInParameter.ALL_MODEL_MARK, "T1");
            MyParameter.SetValue(beam, "Missing", 1.0);

            Assert.Equal(0.5, MyParameter.GetValue(beam, "Roof Pitch"));
            Assert.Equal(3, MyParameter.GetValue(beam, "Pitch", "Plies"));
            Assert.Equal("T1", MyParameter.GetValue(beam, BuiltInParameter.ALL_MODEL_MARK));
            Assert.Null(MyParameter.GetValue(beam, "Pitch", "Missing"));

            Assert.True(MyParameter.CheckParametersValues(beam, new Dictionary<string, object> { { "Roof Pitch", 0.500001 }, { "Plies", 3 }, { "Mark", "T1" } }));
            Assert.False(MyParameter.CheckParametersValues(beam, new Dictionary<string, object> { { "Roof Pitch", 0.5001 } }));
            Assert.False(MyParameter.CheckParametersValues(beam, new Dictionary<string, object> { { "Mark", "t1" } }));
        }
    }
}
