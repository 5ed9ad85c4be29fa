using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    public partial class AssemblyInfo
    {
        /// <summary>The assembly made or updated at dateOfCreation with the named configuration last changed at configurationDate.</summary>
        public AssemblyInfo(DateTime dateOfCreation, DateTime configurationDate, string configurationName, string guid)
        {
            DateOfCreation = dateOfCreation;
            ConfigurationDate = configurationDate;
            ConfigurationName = configurationName ?? "";
            ConfigurationGUID = guid;
        }

        public DateTime ConfigurationDate { get; set; }

        public static void DeleteField(Element assembly, string fieldName)
        {
            DeleteField(new List<Element> { assembly }, fieldName);
        }
    }

    public partial class AssemblyViewInstanceConfig
    {
        /// <summary>The configuration was made for this assembly alone (with its own dimensioning configurations).</summary>
        public bool IsInstanceConfiguration { get; set; }
    }
}
