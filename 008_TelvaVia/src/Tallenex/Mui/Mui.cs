using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tallenex.Mui.Forms;
using Tallenex.Mui.Inner;

namespace Tallenex.Mui
{
    /// <summary>Looks up the texts and images of the Mui resources embedded in this assembly.</summary>
    static class Mui
    {
        /// <summary>Resource of the Mui library itself; forms use it unless they name another.</summary>
        public const string DefaultResource = "Tallenex.Mui";

        private const string ResourceSuffix = ".MuiResource";

        private static readonly Dictionary<string, MuiManager> m_managers = new Dictionary<string, MuiManager>();

        /// <summary>
        /// Base names of all Mui resources embedded in this assembly, in name order.
        /// </summary>
        internal static IEnumerable<string> ResourceBaseNames
        {
            get
            {
                return typeof(Mui).Assembly.GetManifestResourceNames()
                    .Where(n => n.EndsWith(ResourceSuffix + ".resources"))
                    .Select(n => n.Substring(0, n.Length - ".resources".Length))
                    .OrderBy(n => n, StringComparer.Ordinal);
            }
        }

        /// <summary>
        /// The library's own resource is the one MuiResource reads; any other resource name reads
        /// "name.MuiResource".
        /// </summary>
        internal static string GetResourceBaseName(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName) || resourceName == DefaultResource)
            {
                return MuiResource.ResourceManager.BaseName;
            }

            return resourceName + ResourceSuffix;
        }

        /// <summary>
        /// Manager for the given base name in the current language, or null when no such resource is
        /// embedded.
        /// </summary>
        internal static MuiManager GetManager(string baseName)
        {
            lock (m_managers)
            {
                MuiManager manager;
                if (!m_managers.TryGetValue(baseName, out manager))
                {
                    if (typeof(Mui).Assembly.GetManifestResourceInfo(baseName + ".resources") != null)
                    {
                        manager = new MuiManagerLoader().CreateManager(baseName, Localization.Language);
                    }

                    m_managers[baseName] = manager;
                }

                return manager;
            }
        }

        /// <summary>Drops the managers, so the next lookups load in the current language and mode.</summary>
        internal static void ResetManagers()
        {
            lock (m_managers)
            {
                m_managers.Clear();
            }
        }

        /// <summary>
        /// Text of the named resource string, or defaultText when the resource or the name is
        /// missing. With invariant set the neutral text is read whatever the language.
        /// </summary>
        public static string GetMuiText(string name, string defaultText = "", string resourceName = DefaultResource, bool skipDebug = false, bool invariant = false)
        {
            MuiManager manager = GetManager(GetResourceBaseName(resourceName));
            string text = null;
            if (manager != null)
            {
                text = invariant ? manager.GetString(name, System.Globalization.CultureInfo.InvariantCulture) : manager.GetMuiString(name, skipDebug);
            }

            return string.IsNullOrEmpty(text) ? defaultText ?? "" : text;
        }

        /// <summary>
        /// Text of the named resource string with args put into its placeholders; the default text
        /// is formatted the same way.
        /// </summary>
        public static string GetMuiTextFormatted(string name, string[] args, string defaultText = "", string resourceName = DefaultResource, bool skipDebug = false, bool invariant = false)
        {
            return Format(GetMuiText(name, defaultText, resourceName, skipDebug, invariant), args);
        }

        /// <summary>A text that is not a valid format is returned as it is.</summary>
        internal static string Format(string text, params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return text;
            }

            try
            {
                return string.Format(text, args);
            }
            catch (FormatException)
            {
                return text;
            }
        }

        /// <summary>
        /// Translated text of a Mui control or form, or "" when its resource has none. A form reads
        /// MuiName, else its Name; a control reads MuiName, else "FormName_ControlName", else the
        /// shared "_ControlName". MuiVariant is appended as "_Variant"; the text gets MuiArg0..2 in
        /// its placeholders and is then put into MuiFormat.
        /// </summary>
        public static string GetMuiControlText(Control control)
        {
            MuiFormInterface form = control as MuiFormInterface;
            MuiControlInterface muiControl = control as MuiControlInterface;
            if (form == null && muiControl == null)
            {
                return "";
            }

            string[] args;
            string format;
            string variant;
            List<string> names = new List<string>();
            string resourceName;
            if (form != null)
            {
                args = new[] { form.MuiArg0, form.MuiArg1, form.MuiArg2 };
                format = form.MuiFormat;
                variant = form.MuiVariant;
                resourceName = form.MuiResource;
                names.Add(form.MuiName != "" ? form.MuiName : control.Name);
            }
            else
            {
                args = new[] { muiControl.MuiArg0, muiControl.MuiArg1, muiControl.MuiArg2 };
                format = muiControl.MuiFormat;
                variant = muiControl.MuiVariant;
                MuiFormInterface parent = control.FindForm() as MuiFormInterface;
                resourceName = parent == null ? DefaultResource : parent.MuiResource;
                if (muiControl.MuiName != "")
                {
                    names.Add(muiControl.MuiName);
                }
                else
                {
                    if (parent != null)
                    {
                        names.Add(((Control)parent).Name + "_" + control.Name);
                    }

                    names.Add("_" + control.Name);
                }
            }

            foreach (string name in names)
            {
                string text = GetMuiTextFormatted(variant == "" ? name : name + "_" + variant, args, "", resourceName);
                if (text != "")
                {
                    return Format(string.IsNullOrEmpty(format) ? "{0}" : format, text);
                }
            }

            return "";
        }

        /// <summary>Image named by a MuiPictureBox's MuiName (and variant) in the default resource.</summary>
        public static System.Drawing.Bitmap GetMuiControlImage(MuiPictureBox control)
        {
            if (control.MuiName == "")
            {
                return null;
            }

            MuiFormInterface parent = control.FindForm() as MuiFormInterface;
            MuiManager manager = GetManager(GetResourceBaseName(parent == null ? DefaultResource : parent.MuiResource));
            string name = control.MuiVariant == "" ? control.MuiName : control.MuiName + "_" + control.MuiVariant;
            return manager == null ? null : manager.GetMuiImage(name);
        }
    }
}
