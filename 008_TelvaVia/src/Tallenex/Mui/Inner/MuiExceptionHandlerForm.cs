/*
 * Lays out the error dialog, with a rich text box for the exception text, two labels and a close
 * button, and attaches the button's Click handler through its property setter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Tallenex.Mui.Inner
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    partial class MuiExceptionHandlerForm : Tallenex.Mui.Forms.MuiForm
    {
        private System.ComponentModel.IContainer components;

        private Forms.MuiButton _ButtonClose;

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Owned components are disposed only on explicit disposal, and only if the
                // container exists.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                // The finally block lets the base form release its resources even if disposing the
                // components throws.
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            RichTextBox1 = new RichTextBox();
            ButtonClose = new Forms.MuiButton();
            LabelErrorOccured = new Forms.MuiLabel();
            LabelContactSupport = new Forms.MuiLabel();
            SuspendLayout();
            // 
            // RichTextBox1
            // 
            RichTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            RichTextBox1.Location = new Point(13, 64);
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.Size = new Size(468, 235);
            RichTextBox1.TabIndex = 0;
            RichTextBox1.Text = "";
            // 
            // ButtonClose
            // 
            ButtonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ButtonClose.AutoSize = true;
            ButtonClose.Location = new Point(406, 314);
            ButtonClose.Name = "ButtonClose";
            ButtonClose.Padding = new Padding(10, 0, 10, 0);
            ButtonClose.Size = new Size(75, 23);
            ButtonClose.TabIndex = 2;
            ButtonClose.Text = "Close";
            ButtonClose.UseVisualStyleBackColor = true;
            // 
            // LabelErrorOccured
            // 
            LabelErrorOccured.AutoSize = true;
            LabelErrorOccured.Location = new Point(13, 15);
            LabelErrorOccured.Margin = new Padding(3, 5, 3, 5);
            LabelErrorOccured.Name = "LabelErrorOccured";
            LabelErrorOccured.Size = new Size(128, 13);
            LabelErrorOccured.TabIndex = 3;
            LabelErrorOccured.Text = "Unhandled error occured.";
            // 
            // LabelContactSupport
            // 
            LabelContactSupport.AutoSize = true;
            LabelContactSupport.Location = new Point(13, 38);
            LabelContactSupport.Margin = new Padding(3, 5, 3, 10);
            LabelContactSupport.Name = "LabelContactSupport";
            LabelContactSupport.Size = new Size(336, 13);
            LabelContactSupport.TabIndex = 4;
            LabelContactSupport.Text = "Please contact support (support@vendor.example). Attach this error text.";
            // 
            // MuiExceptionHandlerForm
            // 
            AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(494, 350);
            Controls.Add(LabelContactSupport);
            Controls.Add(LabelErrorOccured);
            Controls.Add(ButtonClose);
            Controls.Add(RichTextBox1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MuiResource = "Tallenex.Mui";
            Name = "MuiExceptionHandlerForm";
            Padding = new Padding(10);
            Text = "Unhandled error";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual RichTextBox RichTextBox1 { get; set; }

        internal virtual Forms.MuiButton ButtonClose
        {
            get
            {
                return _ButtonClose;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate still removes the earlier one, because delegates with the same
                // target and method compare equal.
                System.EventHandler value_ButtonClose_Click = new System.EventHandler(ButtonClose_Click);

                // Detaching before reassigning means the handler does not stay on a replaced
                // button and is not attached twice.
                if (_ButtonClose is object)
                {
                    _ButtonClose.Click -= value_ButtonClose_Click;
                }

                _ButtonClose = value;

                if (_ButtonClose is object)
                {
                    _ButtonClose.Click += value_ButtonClose_Click;
                }
            }
        }

        internal virtual Forms.MuiLabel LabelErrorOccured { get; set; }

        internal virtual Forms.MuiLabel LabelContactSupport { get; set; }
    }
}
