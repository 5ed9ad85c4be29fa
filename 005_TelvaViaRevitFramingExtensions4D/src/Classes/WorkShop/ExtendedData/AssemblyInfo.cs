using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>
    /// What an assembly keeps about its making: when, with which configuration (name and identity),
    /// and under which name.
    /// </summary>
    public class AssemblyInfo
    {
        public AssemblyInfo()
        {
        }

        public AssemblyInfo(DateTime dateOfCreation, string guid, DefaultWorkShopmanager configuration)
        {
            DateOfCreation = dateOfCreation;
            ConfigurationGUID = guid;
            ConfigurationName = configuration?.ConfigurationName ?? "";
        }

        public DateTime DateOfCreation { get; set; }

        public string ConfigurationGUID { get; set; } = "-1";

        public string ConfigurationName { get; set; } = "";

        public string AssemblyName { get; set; } = "";

        public void Persist(AssemblyInstance assembly)
        {
            AssemblyName = assembly.Name;
            AssemblyPersistance.Persist(assembly, this, AssemblyPersistance.InfoFieldName);
        }

        /// <summary>The stored info; for an assembly without one, an empty info with its name.</summary>
        public static AssemblyInfo Get(Element assembly)
        {
            return AssemblyPersistance.Get<AssemblyInfo>(assembly, AssemblyPersistance.InfoFieldName) ?? new AssemblyInfo { AssemblyName = assembly?.Name ?? "" };
        }

        public static T Get<T>(Element assembly, string fieldName) where T : class
        {
            return AssemblyPersistance.Get<T>(assembly, fieldName);
        }

        public static void Persist<T>(Element assembly, T value, string fieldName)
        {
            AssemblyPersistance.Persist(assembly, value, fieldName);
        }

        public static void DeleteField(IEnumerable<Element> assemblies, string fieldName)
        {
            foreach (Element assembly in assemblies)
            {
                AssemblyPersistance.DeleteField(assembly, fieldName);
            }
        }

        /// <summary>The configuration edited for this assembly alone, knowing that assembly, or null.</summary>
        public static AssemblyViewInstanceConfig GetInstanceConfiguration(AssemblyInstance assembly)
        {
            AssemblyViewInstanceConfig config = Get<AssemblyViewInstanceConfig>(assembly, AssemblyPersistance.ConfigurationFieldName);
            if (config != null) config.Element = assembly;
            return config;
        }

        /// <summary>The assembly's own configuration; made from the one it was created with when it has none yet.</summary>
        public static AssemblyViewInstanceConfig GetOrCreateInstanceConfiguration(AssemblyInstance assembly)
        {
            AssemblyViewInstanceConfig config = GetInstanceConfiguration(assembly)
                ?? Get<AssemblyViewInstanceConfig>(assembly, AssemblyPersistance.OriginalConfigurationFieldName);
            if (config != null)
            {
                Persist(assembly, config, AssemblyPersistance.ConfigurationFieldName);
            }
            return config;
        }

        /// <summary>Keeps the configuration the assembly was made or last updated with, as its original and as its own.</summary>
        public static void PersistAsOriginal(AssemblyInstance assembly, AssemblyViewInstanceConfig config)
        {
            Persist(assembly, config, AssemblyPersistance.OriginalConfigurationFieldName);
            Persist(assembly, config, AssemblyPersistance.ConfigurationFieldName);
        }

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
}
