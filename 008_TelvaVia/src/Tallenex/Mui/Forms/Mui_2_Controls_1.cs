/*
 * Three more localized controls built like the label: a picture box, a radio button and a tab
 * page, each passing itself to the Mui lookup helpers and applying a non-empty result. The picture
 * box fetches a bitmap through Mui.GetMuiControlImage and stores only a name and a variant. Its
 * format and argument members satisfy the interface with constant getters and setters that discard
 * values. The radio button refreshes on creation and on every property change. The tab page also
 * refreshes when its binding context changes, and it does not wait for creation before looking up
 * text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Tallenex.Mui.Forms
{
    // PictureBox
    class MuiPictureBox : PictureBox, MuiControlInterface
    {
        /// <summary>
        /// The format and argument defaults here only feed the DefaultValue attributes on the fixed
        /// members below; no field stores them.
        /// </summary>
        private const string m_MuiName_Default = "";
        private const string m_MuiVariant_Default = "";
        private const string m_MuiFormat_Default = "{0}";
        private const string m_MuiArg_Default = "";

        /// <summary>
        /// Only the name and the variant have backing storage, and both stay trimmed and non-null.
        /// </summary>
        private string m_MuiName;
        private string m_MuiVariant;

        public MuiPictureBox()
        {
            m_MuiName = "";
            m_MuiVariant = "";
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Creation applies the image, not text. This is the first point where SetMuiImage's
            // guard lets the lookup through, so names set during initialization are resolved here.
            SetMuiImage();
        }

        public void MuiRefresh()
        {
            // SetMuiText resolves to an empty interface method, so only the image reload has any
            // effect.
            SetMuiText();
            SetMuiImage();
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
                // Null becomes the empty default, and other values are trimmed before the image is
                // reloaded.
                if (value == null)
                {
                    m_MuiName = m_MuiName_Default;
                }
                else
                {
                    m_MuiName = value.Trim();
                }

                // Once the control is created, the image reloads right away. Before that the call
                // is skipped and OnCreateControl applies it.
                SetMuiImage();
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

                SetMuiImage();
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiFormat_Default)]
        string MuiControlInterface.MuiFormat
        {
            get
            {
                return "";
            }

            set
            {
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiArg_Default)]
        string MuiControlInterface.MuiArg0
        {
            get
            {
                return m_MuiArg_Default;
            }

            set
            {
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiArg_Default)]
        public string MuiArg1
        {
            get
            {
                return m_MuiArg_Default;
            }

            set
            {
            }
        }

        [System.ComponentModel.DefaultValue(m_MuiArg_Default)]
        public string MuiArg2
        {
            get
            {
                return m_MuiArg_Default;
            }

            set
            {
            }
        }

        private void SetMuiText()
        {
            ((MuiControlInterface)this).SetMuiText();
        }

        /// <summary>
        /// The body is empty, so text refreshes on this control do nothing.
        /// </summary>
        void MuiControlInterface.SetMuiText()
        {
        }

        private void SetMuiImage()
        {
            // Image loading is skipped in the designer and before the control is created.
            if (!DesignMode && Created)
            {
                System.Drawing.Bitmap image = Mui.GetMuiControlImage(this);

                // A null result keeps the current Image rather than clearing it.
                if (image != null)
                {
                    this.Image = image;
                }
            }
        }
    }

    // RadioButton
    class MuiRadioButton : RadioButton, MuiControlInterface
    {
        /// <summary>
        /// Same defaults as the label. The constructor's initial values match them, so designer
        /// serialization sees the properties as untouched.
        /// </summary>
        private const string m_MuiName_Default = "";
        private const string m_MuiVariant_Default = "";
        private const string m_MuiFormat_Default = "{0}";
        private const string m_MuiArg_Default = "";

        /// <summary>
        /// The backing fields are trimmed and never null, and m_MuiFormat always contains "{0}",
        /// both from the constructor and after any setter.
        /// </summary>
        private string m_MuiName;
        private string m_MuiVariant;
        private string m_MuiFormat;
        private string m_MuiArg0;
        private string m_MuiArg1;
        private string m_MuiArg2;

        public MuiRadioButton()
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
            // This is the first point where the lookup actually runs; values assigned during
            // initialization all take effect here.
            SetMuiText();
        }

        public void MuiRefresh()
        {
            // Repeats the lookup with the current properties, without changing any of them.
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
                // Null maps to the default and other input is trimmed, so " Yes " becomes "Yes".
                if (value == null)
                {
                    m_MuiName = m_MuiName_Default;
                }
                else
                {
                    m_MuiName = value.Trim();
                }

                // Each assignment triggers its own lookup once the control exists.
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

                // Formats missing the placeholder after trimming are rejected: "[{0}]" survives,
                // while "Option" becomes "{0}".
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
            // The lookup is skipped in the designer and before creation, so the text typed in the
            // designer stays visible there.
            if (!DesignMode && Created)
            {
                string text = Mui.GetMuiControlText(this);

                // Null and empty results keep the existing text. A whitespace-only result is
                // neither, so it still replaces the text.
                if (!(text == "" || text is null))
                {
                    this.Text = text;
                }
            }
        }
    }

    // TabPage
    class MuiTabPage : TabPage, MuiControlInterface
    {
        /// <summary>
        /// Same defaults and constructor values as the other controls, so DefaultValue sees a new
        /// page as unchanged.
        /// </summary>
        private const string m_MuiName_Default = "";
        private const string m_MuiVariant_Default = "";
        private const string m_MuiFormat_Default = "{0}";
        private const string m_MuiArg_Default = "";

        private string m_MuiName;
        private string m_MuiVariant;
        /// <summary>
        /// m_MuiFormat always contains "{0}", both from the constructor and after any setter.
        /// </summary>
        private string m_MuiFormat;
        private string m_MuiArg0;
        private string m_MuiArg1;
        private string m_MuiArg2;

        public MuiTabPage()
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
            SetMuiText();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            // The lookup runs again whenever the binding context changes, for example when the
            // page gets a new parent. This gives a refresh point that does not depend on handle
            // creation.
            SetMuiText();
        }

        public void MuiRefresh()
        {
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
                if (value == null)
                {
                    m_MuiName = m_MuiName_Default;
                }
                else
                {
                    // Trimmed, non-null storage, with the lookup repeated right after.
                    m_MuiName = value.Trim();
                }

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

                // The same placeholder rule applies: "Page {0}" is kept, and "Page" falls back to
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
            // Only the designer is excluded. There is no Created check, so every setter call,
            // including those during initialization, performs a lookup immediately.
            if (!DesignMode)
            {
                string text = Mui.GetMuiControlText(this);

                // A null or empty result keeps the current page title.
                if (!(text == "" || text is null))
                {
                    this.Text = text;
                }
            }
        }
    }
}
