/*
 * Works out whether an assembly is out of date compared with the workshop configuration it was
 * created from. FillInfo finds that configuration by name and takes the later of two dates: the
 * configuration's own date and the main element's Details Created-Updated parameter. It compares
 * that later date with the assembly's creation date and sets ChangeType from the result.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Repository.Common;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers;
using Autodesk.Revit.DB;
using System;
using System.Linq;

namespace TelvaVia.Revit.SmartAssemblies.Core
{
    public class AssemblyDataForMoifyForm
    {
        public AssemblyInfo ExtendedData;

        public AssemblyChangeType ChangeType;

        /// <summary>
        /// Runs only when the repository, ExtendedData and a non-blank configuration name are all
        /// present; otherwise, or when an exception is thrown, ChangeType keeps its previous value.
        /// Example: configuration dated at time 10, parameter parsing to 30, assembly created at
        /// 20; the reference becomes 30, and 20 &lt; 30 gives NeedUpdate. Equal times give
        /// UpToDate.
        /// </summary>
        public void FillInfo(AssemblyViewConfigRepository workshopRepository, Element mainElement)
        {
            try
            {
                if (workshopRepository != null
                    && ExtendedData != null
                    && !string.IsNullOrWhiteSpace(ExtendedData.ConfigurationName))
                {
                    // If several configurations share the name, the first one wins; finding none
                    // marks the configuration as deleted.
                    var config = workshopRepository.Configurations.FirstOrDefault(x => x.Item.ConfigurationName == ExtendedData.ConfigurationName);


                    if (config != null)
                    {
                        var confChaingeDate = config.Item.Date;

                        if (mainElement != null)
                        {

                            var parmValue = ParameterUtilsAc.GetParameterValueString(mainElement, "Details Created-Updated");
                            DateTime date;
                            // A missing or unparsable parameter value leaves the configuration
                            // date as the reference.
                            if (DateTime.TryParse(parmValue, out date))
                            {
                                if (date > confChaingeDate)
                                {
                                    confChaingeDate = date;
                                }
                            }
                        }

                        if (ExtendedData.DateOfCreation < confChaingeDate)
                        {
                            ChangeType = AssemblyChangeType.NeedUpdate;
                        }

                        else
                        {
                            ChangeType = AssemblyChangeType.UpToDate;
                        }

                    }
                    else
                    {
                        ChangeType = AssemblyChangeType.ConfigurationDeleted;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
