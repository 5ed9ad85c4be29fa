/*
 * Shows an exception's full text when the form loads and closes the form on the button.
 */
using System;
using System.Windows.Forms;

namespace Tallenex.Mui.Inner
{
    partial class MuiExceptionHandlerForm : Forms.MuiForm
    {
        System.Exception e; // Error

        public MuiExceptionHandlerForm(System.Exception ex)
        {
            Load += FormExceptionHandler_Load;

            // InitializeComponent()
            this.InitializeComponent();
            e = ex;
        }

        // Set RichTextBox1.Text = e.ToString()
        private void FormExceptionHandler_Load(object sender, EventArgs e)
        {
            // The constructor has already stored the exception; this.e is needed because the
            // parameter e shadows the field.
            RichTextBox1.Text = this.e.ToString();
        }

        // Close()
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
