/*
 * Label that swaps its own text for a localized string by passing itself to Mui.GetMuiControlText.
 * Every property setter first normalizes its value and then asks for a refresh, and
 * OnCreateControl does the same once the control exists. Refreshes are skipped in the designer and
 * before creation, so values set during form initialization only take effect at creation. An empty
 * or null lookup result leaves the current Text untouched.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Tallenex.Mui.Forms
{
    // Label
    class MuiLabel : Label, MuiControlInterface
    {
        /// <summary>
        /// These defaults match what the constructor assigns, so the DefaultValue attributes report
        /// a fresh label as unchanged and the designer does not serialize these properties.
        /// </summary>
        private const string m_MuiName_Default = "";
        private const string m_MuiVariant_Default = "";
        /// <summary>
        /// "{0}" is both the fallback format and the placeholder that every accepted format has to
        /// contain.
        /// </summary>
        private const string m_MuiFormat_Default = "{0}";
        private const string m_MuiArg_Default = "";

        /// <summary>
        /// The backing fields hold trimmed values and are never null, because each setter maps null
        /// to its default before storing.
        /// </summary>
        private string m_MuiName;
        private string m_MuiVariant;
        private string m_MuiFormat;
        private string m_MuiArg0;
        private string m_MuiArg1;
        private string m_MuiArg2;

        public MuiLabel()
        {
            m_MuiName = "";
            m_MuiVariant = "";
            m_MuiFormat = m_MuiFormat_Default;
            m_MuiArg0 = "";
            m_MuiArg1 = "";
            m_MuiArg2 = "";
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The control already counts as created here, so this is the first point where
            // SetMuiText's guard lets the lookup through. Values assigned earlier, for example
            // during form initialization, are applied here all at once.
            SetMuiText();
        }

        public void MuiRefresh()
        {
            // Re-runs the lookup without changing any property.
            SetMuiText();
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
                // Null resets to the default instead of being stored, and other values are
                // trimmed, so "  Title " is stored as "Title".
                if (value == null)
                {
                    m_MuiName = m_MuiName_Default;
                }
                else
                {
                    m_MuiName = value.Trim();
                }

                // Each setter refreshes immediately, so once the control is created, assigning
                // several properties in a row causes one lookup per assignment.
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
                if (value == null)
                {
                    m_MuiVariant = m_MuiVariant_Default;
                }
                else
                {
                    m_MuiVariant = value.Trim();
                }

                SetMuiText();
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiFormat_Default)]
        public string MuiFormat
        {
            get
            {
                return m_MuiFormat;
            }

            set
            {
                if (value == null)
                {
                    m_MuiFormat = m_MuiFormat_Default;
                }
                else
                {
                    m_MuiFormat = value.Trim();
                }

                // The check runs after trimming. A format without the "{0}" placeholder is
                // discarded: "({0})" is kept, while "Total" or an empty string falls back to
                // "{0}".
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
                if (value == null)
                {
                    m_MuiArg0 = m_MuiArg_Default;
                }
                else
                {
                    m_MuiArg0 = value.Trim();
                }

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
                if (value == null)
                {
                    m_MuiArg1 = m_MuiArg_Default;
                }
                else
                {
                    m_MuiArg1 = value.Trim();
                }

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
                if (value == null)
                {
                    m_MuiArg2 = m_MuiArg_Default;
                }
                else
                {
                    m_MuiArg2 = value.Trim();
                }

                SetMuiText();
            }
        }

        private void SetMuiText()
        {
            ((MuiControlInterface)this).SetMuiText();
        }

        void MuiControlInterface.SetMuiText()
        {
            // The guard skips lookups in the designer, where the typed Text stays visible, and
            // before the control is created.
            if (!DesignMode && Created)
            {
                string text = Mui.GetMuiControlText(this);

                // Operators.CompareString treats null as equal to an empty string, so a null or
                // empty result leaves the existing Text, such as the designer value, in place.
                if (Operators.CompareString(text, "", false) != 0)
                {
                    this.Text = text;
                }
            }
        }
    }
}
