using Autodesk.Revit.DB;
#region << %%USINGSEXTERNAL%% >>
using TelvaVia.ElementUtils;
#endregion
namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public class ViewConfigItem
    {
        /// <summary>
        /// Returns false when the name read back differs or renaming fails; a null view or a blank prefix plus
        /// name changes nothing and returns true.
        /// </summary>
        public bool SetViewName(View view, string name, string viewNamePrefix = "", bool tryToSetOtherNameIfFailedToSetPassedOne = false, bool addErrorsToLog = true)
        {
            try
            {
                #region setting name
                if (view != null && !string.IsNullOrWhiteSpace(viewNamePrefix + name))
                {
                    string n = name;
                    if (tryToSetOtherNameIfFailedToSetPassedOne)
                    {
                        // Five attempts: prefix plus name first, then prefix plus name with 1
                        // through 4 appended, e.g. "Wall", "Wall1" … "Wall4".
                        for (int i = 1; i <= 5; i++)
                        {
                            try
                            {
                                view.SetViewName(viewNamePrefix + n);
                                break;    //if succeeded to set name, don't continue the for loop, continue the method
                            }
                            catch
                            {
                                n = name + i.ToString();
                                continue;
                            }
                        }
                    }
                    else
                    {
                        view.SetViewName(viewNamePrefix + name);
                    }

                    // n holds the candidate last tried, so a numbered name that was applied still
                    // passes this check.
                    if (view.GetViewName() != viewNamePrefix + n)   //if no attempt succeeded in setting the name
                    {
                        if (addErrorsToLog)
                        {
                            Forms.AssemblyErrorReport.AssemblyErrorLoger.Log(Forms.AssemblyErrorReport.ReportItemType.SettingAssemblyViewNameFailed, view, string.Format(Resources.ML.SmartAssembliesML.GetString(Resources.ML.SmartAssemblies.warnSettingAssemblyViewNameFailed), viewNamePrefix + name));
                        }
                        return false;
                    }
                }

                #endregion

                return true;
            }
            catch
            {
            }
            return false;
        }
    }
}
