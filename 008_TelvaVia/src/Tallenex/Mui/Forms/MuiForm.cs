/*
 * The form counterpart of MuiButton: its caption comes from the Mui lookup through the same
 * trimmed name, variant, format and argument properties, plus MuiResource. The setters, creation
 * and MuiRefresh update only the caption; MuiRefreshAll also walks the whole control tree and has
 * each Mui control update itself.
 */
using System;
using System.Windows.Forms;

namespace Tallenex.Mui.Forms
{
    // Form
    class MuiForm : Form, MuiFormInterface
    {
        private const string m_MuiName_Default = "";
        private const string m_MuiVariant_Default = "";
        /// <summary>
        /// Mui.DefaultResource is a constant, which lets it appear in the DefaultValue attribute
        /// below.
        /// </summary>
        private const string m_MuiResource_Default = Mui.DefaultResource;
        private const string m_MuiFormat_Default = "{0}";
        private const string m_MuiArg_Default = "";

        private string m_MuiName;
        private string m_MuiVariant;
        private string m_MuiResource;
        private string m_MuiFormat;
        private string m_MuiArg0;
        private string m_MuiArg1;
        private string m_MuiArg2;

        /// <summary>
        /// Every field starts at its default, so no getter returns null.
        /// </summary>
        public MuiForm()
        {
            m_MuiName = "";
            m_MuiVariant = "";
            m_MuiResource = m_MuiResource_Default;
            m_MuiFormat = m_MuiFormat_Default;
            m_MuiArg0 = "";
            m_MuiArg1 = "";
            m_MuiArg2 = "";
        }

        /// <summary>
        /// The caption is translated once the form is created; its controls translate themselves
        /// when they are created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SetMuiText();
        }

        public void MuiRefresh()
        {
            SetMuiText();
        }

        /// <summary>Translates the form and every Mui control on it, nested ones included.</summary>
        public void MuiRefreshAll()
        {
            SetMuiText();
            MuiRefreshControls(Controls);
        }

        /// <summary>
        /// The recursion descends into the children of every control, Mui or not, so a Mui button
        /// inside a plain Panel or GroupBox is still reached. The form is not in its own Controls,
        /// which is why MuiRefreshAll sets its caption separately first.
        /// </summary>
        private static void MuiRefreshControls(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                MuiControlInterface muiControl = control as MuiControlInterface;
                if (muiControl != null)
                {
                    // A MuiButton that is not yet created ignores this; its text is applied when
                    // it is created.
                    muiControl.MuiRefresh();
                }

                MuiRefreshControls(control.Controls);
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiName_Default)]
        public string MuiName
        {
            get
            {
                return m_MuiName;
            }

            set
            {
                // As on MuiButton: null resets to the default and anything else is trimmed.
                m_MuiName = value == null ? m_MuiName_Default : value.Trim();
                SetMuiText();
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiVariant_Default)]
        public string MuiVariant
        {
            get
            {
                return m_MuiVariant;
            }

            set
            {
                m_MuiVariant = value == null ? m_MuiVariant_Default : value.Trim();
                SetMuiText();
            }
        }

        /// <summary>An empty resource falls back to the Mui library's own.</summary>
        [System.ComponentModel.DefaultValue(m_MuiResource_Default)]
        public string MuiResource
        {
            get
            {
                return m_MuiResource;
            }

            set
            {
                // Unlike the other properties, an empty string falls back here as well as null.
                // Whitespace such as "  " is not empty, so it is trimmed to "" and stored as is.
                m_MuiResource = string.IsNullOrEmpty(value) ? m_MuiResource_Default : value.Trim();
                SetMuiText();
            }
        }

        /// <summary>As on the controls, a format without "{0}" is replaced by "{0}".</summary>
        [System.ComponentModel.DefaultValue(m_MuiFormat_Default)]
        public string MuiFormat
        {
            get
            {
                return m_MuiFormat;
            }

            set
            {
                m_MuiFormat = value == null ? m_MuiFormat_Default : value.Trim();
                // The check runs after trimming: " {0}: " is stored as "{0}:", while "Title"
                // becomes "{0}".
                if (!m_MuiFormat.Contains(m_MuiFormat_Default))
                {
                    m_MuiFormat = m_MuiFormat_Default;
                }

                SetMuiText();
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiArg_Default)]
        public string MuiArg0
        {
            get
            {
                return m_MuiArg0;
            }

            set
            {
                m_MuiArg0 = value == null ? m_MuiArg_Default : value.Trim();
                SetMuiText();
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiArg_Default)]
        public string MuiArg1
        {
            get
            {
                return m_MuiArg1;
            }

            set
            {
                m_MuiArg1 = value == null ? m_MuiArg_Default : value.Trim();
                SetMuiText();
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiArg_Default)]
        public string MuiArg2
        {
            get
            {
                return m_MuiArg2;
            }

            set
            {
                m_MuiArg2 = value == null ? m_MuiArg_Default : value.Trim();
                SetMuiText();
            }
        }

        /// <summary>
        /// As on the controls, the caption stays as designed until the form is created, and an
        /// empty lookup keeps it.
        /// </summary>
        public void SetMuiText()
        {
            if (!DesignMode && Created)
            {
                string text = Mui.GetMuiControlText(this);
                if (text != "")
                {
                    this.Text = text;
                }
            }
        }
    }
}
