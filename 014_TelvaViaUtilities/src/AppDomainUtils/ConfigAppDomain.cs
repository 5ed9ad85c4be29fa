/*
 * Stores and reads string settings as named data slots on the current AppDomain, so all code
 * running in that domain shares them. SetValue and GetValue are the only access paths; each named
 * getter and setter wraps one fixed key, and the getters fall back to a default when the slot is
 * unset. ApplicationData reads the product and sub-product keys that InitAppDomain stores, and
 * uses its resource defaults until they are set.
 */
using Ac.Products;
using Ac.ProgressBar;
using System;
using System.Windows.Forms;

namespace TelvaVia.Utilities.AppDomainUtils
{
    public class ConfigAppDomain
    {
        #region .NET Binding Parameters

        /// <summary>
        /// Key names for the language and dock vendor settings. They are public static fields that
        /// are not readonly, so reassigning one redirects every later read and write.
        /// </summary>
        public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";

        public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";

        public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";

        #endregion .NET Binding Parameters

        /// <summary>
        /// Returns an empty string when the LibraryPathFull key has no value.
        /// </summary>
        public static string GetComponentLibaryPathToMetricOrImperial()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.LibraryPathFull", "").ToString();
        }

        public static void SetComponentLibaryPath(string path)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsC59.LibraryPath", path);
            }
            catch
            { }
        }

        public static string GetComponentLibaryPath()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.LibraryPath", "").ToString();
        }

        public static void SetComponentLibaryPathDomain(string path)
        {
            try
            {
                SetValue("TelvaVia.Domain.LibraryPath", path);
            }
            catch
            { }
        }

        public static string GetComponentLibaryPathDomain()
        {
            //TelvaVia.Domain.LibraryPath
            //Ac.Domain.DataFolderPath
            try
            {
                return GetValue("TelvaVia.Domain.LibraryPath", "").ToString();
            }
            catch
            { }
            return "";
        }

        public static string GetComponentDataFolderPathDomain()
        {
            try
            {
                return GetValue("Ac.Domain.DataFolderPath", "").ToString();
            }
            catch
            { }
            return "";
        }

        /// <summary>
        /// Stores value under code in the current AppDomain, replacing any earlier value.
        /// Exceptions are swallowed, so a failed store shows up only as the getter's default.
        /// Storing null makes later reads return their default.
        /// </summary>
        public static void SetValue(string code, string value)
        {
            try
            {
                AppDomain.CurrentDomain.SetData(code, value);
            }
            catch
            { }
        }

        /// <summary>
        /// Returns the stored object's ToString(), or defaulValue when the slot is empty or the
        /// lookup throws. For example, GetValue("ApplicationData_ProductC59", x) gives x until
        /// InitAppDomain stores a value.
        /// </summary>
        public static string GetValue(string code, string defaulValue)
        {
            try
            {
                object storedValue = AppDomain.CurrentDomain.GetData(code);
                if (storedValue != null)
                {
                    return storedValue.ToString();
                }

                return defaulValue;
            }
            catch
            { }
            return defaulValue;
        }

        /// <summary>
        /// Stores the language, the help URL and the product/sub-product folder names read by
        /// ApplicationData, hides the progress cancel button and clears the active function. If a
        /// step throws, the remaining steps are skipped silently and their keys keep their old
        /// values.
        /// </summary>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductC59, string ApplicationData_SubProductC59, string HelpURL)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsC59.LocalizationLanguage", LocalizationLanguage);
                SetValue("PelreLiaRevitBidExtentionsC59.HelpURL", HelpURL);
                SetValue("ApplicationData_ProductC59", ApplicationData_ProductC59);
                SetValue("ApplicationData_SubProductC59", ApplicationData_SubProductC59);
                Progress.HideCancelButton();
                SetValue("PelreLiaRevitBidExtentionsC59.ActiveFunction", "");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the four-argument form, then stores the display name, even when the first part
        /// stopped early on an exception.
        /// </summary>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductC59, string ApplicationData_SubProductC59, string HelpURL, string ComponentDisplayName)
        {
            InitAppDomain(LocalizationLanguage, ApplicationData_ProductC59, ApplicationData_SubProductC59, HelpURL);

            SetComponentDisplayName(ComponentDisplayName);
        }

        public static void SetComponentDisplayName(string ComponentDisplayName)
        {
            SetValue("PelreLiaRevitBidExtentionsC59.ComponentDisplayName", ComponentDisplayName);
        }

        public static void SetComponentName(string componentName)
        {
            SetValue("PelreLiaRevitBidExtentionsC59.ComponentName", componentName);
        }

        public static string GetComponentDisplayName()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.ComponentDisplayName", "").ToString();
        }

        public static void SetActiveFunction(string value)
        {
            SetValue("PelreLiaRevitBidExtentionsC59.ActiveFunction", value);
        }

        public static string GetActiveFunction()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.ActiveFunction", "").ToString();
        }

        /// <summary>
        /// Falls back to a fixed default name when unset, rather than to an empty string.
        /// </summary>
        public static string GetComponentName()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.ComponentName", "tools4revit").ToString();
        }

        public static void SetDisplayVersion(string displayVersion)
        {
            SetValue("PelreLiaRevitBidExtentionsC59.DisplayVersion", displayVersion);
        }

        public static string GetDisplayVersion()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.DisplayVersion", "").ToString();
        }

        public static void SetComponentProgramDataForlder(string programDataForlder)
        {
            SetValue("PelreLiaRevitBidExtentionsC59.ProgramDataForlder", programDataForlder);
        }

        public static string GetComponentProgramDataForlder()
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.ProgramDataForlder", "").ToString();
        }

        /// <summary>
        /// Opens the URL stored under the HelpURL key; errors from the launcher are swallowed.
        /// </summary>
        public static void ShowHelp()
        {
            try
            {
                var url = GetHelpUrl();
                if (url != null)
                    Tallenex.Gui.Controls.HttpLinkLauncher.OpenLink(url);
            }
            catch (Exception)
            {
            }
        }

        public static string GetHelpUrl(string defaultValue = "")
        {
            return GetValue("PelreLiaRevitBidExtentionsC59.HelpURL", defaultValue);
        }

        public static void SetComponentLibraryUnitType(string unitType)
        {
            try
            {
                SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);
            }
            catch
            { }
        }

        public static string GetComponentLibraryUnitType()
        {
            try
            {
                return GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
            }
            catch
            { }
            return "";
        }

        /// <summary>
        /// Finds the component's AppGuid parameter and reads the domain key formed by its value
        /// followed directly by HelpUrl, with no separator; for example, value G reads key
        /// GHelpUrl. Returns an empty string when the parameter or the URL is missing or blank, or
        /// on any exception.
        /// </summary>
        public static string GetHelpAdress(Component component)
        {
            try
            {
                Parameter appGuid = component.Parameters.Find(x => x.Key == "AppGuid");
                if (appGuid != null && !string.IsNullOrWhiteSpace(appGuid.Value))
                {
                    //TelvaVia.SYSTEM. ... .HelpUrl
                    string helpUrl = ConfigAppDomain.GetValue(appGuid.Value + "HelpUrl", "");
                    if (!string.IsNullOrWhiteSpace(helpUrl))
                        return helpUrl;
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Null or blank input is stored as en, so a value set through this method is never empty.
        /// </summary>
        public static void SetDesiredLanguage(string twoLetterIsoLanguage)
        {
            if (string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
                twoLetterIsoLanguage = "en";
            SetValue(DesiredLanguageDomainKey, twoLetterIsoLanguage);
        }

        public static string GetDesiredLanguage(string defaultValue = "en")
        {
            return GetValue(DesiredLanguageDomainKey, defaultValue);
        }

        public static string GetDockVendorDomainValue(string defaultValue)
        {
            return GetValue(SmartDockVendorDomainKey, defaultValue);
        }

        /// <summary>
        /// Falls back to a fixed panel name when no vendor panel name is stored.
        /// </summary>
        public static string GetPanelNameBySmartDock()
        {
            return GetValue(SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
        }
    }
}
