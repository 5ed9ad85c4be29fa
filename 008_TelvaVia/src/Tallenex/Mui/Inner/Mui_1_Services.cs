using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Tallenex.Mui.Inner
{
    /// <summary>Represents resource loader and provides culture-specific resources at run time.</summary>
    class MuiManager : ResourceManager
    {
        /// <summary>Resource loading culture.</summary>
        CultureInfo m_culture;

        /// <summary>Debugging mode (find untranslated resources).</summary>
        bool m_debugMode;
        string m_debugFileName;
        List<string> m_debugNotFoundNames;

        string m_debugWrongCultureFileName;
        List<string> m_debugWrongCultureNames;

        // ------------------------------------------------------------------------------------------ ctor

        /// <summary>
        /// Initializes a new instance of the Mui.MuiManager class that looks up resources
        /// contained in an assembly based on a root name of the resources.
        /// </summary>
        /// <param name="resourceFullName">The root name of the resources.</param>
        /// <param name="assembly">The resources assembly.</param>
        /// <param name="cultureName">The culture name for resources lookup.</param>
        public MuiManager(string resourceFullName, ref Assembly assembly, string cultureName = null) : base(resourceFullName, assembly)
        {
            // m_culture
            m_culture = CultureInfo.CreateSpecificCulture("en");

            // m_debugMode
            m_debugMode = false;
            m_debugFileName = "";
            m_debugNotFoundNames = new List<string>();

            m_debugWrongCultureFileName = "";
            m_debugWrongCultureNames = new List<string>();

            // Set culture
            if (cultureName != null && Operators.CompareString(cultureName, "", false) != 0)
            {
                SetCulture(cultureName);
            }

            // m_debugMode
            if (m_debugMode)
            {
                // Log files sit in the application directory and are emptied on every
                // construction, so each run starts a fresh log.
                m_debugFileName = My.MyProject.Application.Info.DirectoryPath + @"\Mui_2_MuiManager_NotFoundNames_" + this.BaseName + ".log";
                My.MyProject.Computer.FileSystem.WriteAllText(m_debugFileName, string.Empty, append: false, encoding: System.Text.Encoding.Default);

                // The second log name includes the culture name, for example a suffix of
                // ".de-DE.log", so different cultures keep separate logs.
                m_debugWrongCultureFileName = My.MyProject.Application.Info.DirectoryPath + @"\Mui_3_MuiManager_NotTranslatedNames_" + this.BaseName + "." + this.m_culture.Name + ".log";
                My.MyProject.Computer.FileSystem.WriteAllText(m_debugWrongCultureFileName, string.Empty, append: false, encoding: System.Text.Encoding.Default);
            }
        }

        /// <summary>Set culture.</summary>
        /// <param name="cultureName">The culture name for resources lookup.</param>
        public void SetCulture(string cultureName)
        {
            try
            {
                // An invalid culture name is swallowed, and the previous culture, English by
                // default, stays in effect.
                m_culture = CultureInfo.CreateSpecificCulture(cultureName);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        // ------------------------------------------------------------------------------------------ Functions

        /// <summary>Gets the value of the specified string resource.</summary>
        /// <param name="name">The name of the resource to get.</param>
        /// <returns>The value of the resource localized for the caller's current culture settings. If a match is not possible, returns null.</returns>
        public string GetMuiString(string name, bool skipDebug = false)
        {
            // If the lookup throws, the method returns "" instead of null after showing a message
            // box.
            string result = "";
            try
            {
                result = GetString(name, m_culture);

                // Debugging. Find untranslated resources
                if (m_debugMode && !skipDebug)
                {
                    // Gather untranslated names
                    if (!(result == null || Strings.Trim(result) == "" || result is null))
                    {
                    }
                    else if (!m_debugNotFoundNames.Contains(name))
                    {
                        // Each missing or blank name is logged only once per manager, tracked in
                        // the list.
                        My.MyProject.Computer.FileSystem.WriteAllText(m_debugFileName, name + "\t" + "\r\n", append: true, encoding: System.Text.Encoding.UTF8);
                        m_debugNotFoundNames.Add(name);
                    }
                }

                // Debugging. Find untranslated resources
                if (m_debugMode && !(result == null || Strings.Trim(result) == "" || result is null) && !m_culture.IsNeutralCulture && m_culture.LCID != CultureInfo.CurrentUICulture.LCID && Operators.CompareString(result, base.GetString(name), false) == 0 && !m_debugWrongCultureNames.Contains(name))
                {
                    // A value equal to the invariant one under a different specific culture is
                    // logged as untranslated, once per name.
                    My.MyProject.Computer.FileSystem.WriteAllText(m_debugWrongCultureFileName, name + "\t" + result + "\r\n", append: true, encoding: System.Text.Encoding.UTF8);
                    m_debugWrongCultureNames.Add(name);
                }

                if (result != null)
                {
                    // A literal backslash-n in resource text turns into a Windows line break, so
                    // "A\nB" is shown on two lines.
                    result = result.Replace(@"\n", "\r\n");
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                _ = Interaction.MsgBox("Resource not loaded!" + "\r\nException: " + ex.Message, Constants.vbExclamation, "Mui Manager");
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>Gets the value of the specified image resource.</summary>
        /// <param name="name">The name of the resource to get.</param>
        /// <returns>The value of the resource localized for the caller's current culture settings. If a match is not possible, returns null.</returns>
        public System.Drawing.Bitmap GetMuiImage(string name, bool skipDebug = false)
        {
            // A resource that is not a Bitmap makes this cast throw, and unlike the string lookup
            // nothing here catches it.
            System.Drawing.Bitmap result = (System.Drawing.Bitmap)GetObject(name, m_culture);

            // Debugging. Find untranslated resources
            if (m_debugMode && !skipDebug && result == null && !m_debugNotFoundNames.Contains(name))
            {
                My.MyProject.Computer.FileSystem.WriteAllText(m_debugFileName, name + "\t" + "[IMAGE]" + "\r\n", append: true, encoding: System.Text.Encoding.UTF8);
                m_debugNotFoundNames.Add(name);
            }

            // Debugging. Find untranslated resources
            if (m_debugMode && !(result == null) && !m_culture.IsNeutralCulture && m_culture.LCID != CultureInfo.CurrentUICulture.LCID && result.Equals((System.Drawing.Bitmap)GetObject(name)) && !m_debugWrongCultureNames.Contains(name))
            {
                My.MyProject.Computer.FileSystem.WriteAllText(m_debugWrongCultureFileName, name + "\t" + "[IMAGE]" + "\r\n", append: true, encoding: System.Text.Encoding.UTF8);
                m_debugWrongCultureNames.Add(name);
            }

            return result;
        }
    }

    class MuiManagerLoader
    {
        public MuiManagerLoader()
        {
        }

        public MuiManager CreateManager(string resourceName, string cultureName = null)
        {
            // Resources always come from the assembly that holds this loader type, whatever the
            // caller.
            Assembly a = GetType().Assembly;
            return new MuiManager(resourceName, ref a, cultureName);
        }
    }
}
