using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Common.Providers.ParameterProviders;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Manager
{
    /// <summary>
    /// Keeps a main assembly and its copies (assemblies of the same type) on one configuration. Copies
    /// that were made or updated with another configuration than the main are a conflict: it is
    /// resolved by giving them the main's, and the group is then left for the next run. After the
    /// main assembly changed, its copies take what it keeps.
    /// </summary>
    public class SmartAssembliesAssemblyManager
    {
        private readonly MainAssemblyAndCopies _group;

        /// <summary>Refreshes the user's view after copies were changed; set when the tools start.</summary>
        public static Action RefreshView { get; set; }

        public SmartAssembliesAssemblyManager(MainAssemblyAndCopies group, Transaction transaction, ISmartDimensionsAvailableParameterFilters parametersProvider, bool showConflicts)
        {
            _group = group;
            List<AssemblyInstance> conflicting = GetConflictingCopies();
            if (conflicting.Count > 0)
            {
                if (showConflicts)
                {
                    TaskDialog.Show(group.MainAssemblie.Name, string.Join(", ", conflicting.Select(c => c.Name)) + " had another configuration than the main assembly; they take the main's.");
                }
                SyncCopies(conflicting);
                HadConflictsAndWasResolved = true;
            }
        }

        public bool HadConflictsAndWasResolved { get; }

        public void MainAssemblyChanged()
        {
            if (_group?.MainAssemblie == null || _group.Copies.Count == 0)
            {
                return;
            }
            SyncCopies(_group.Copies);
            RefreshView?.Invoke();
        }

        /// <summary>Whether the openings an assembly's elements host belong to it, by the configuration it was made with.</summary>
        public static bool GetIncludeOpeningsToAssembly(AssemblyInstance assembly)
        {
            DefaultWorkShopmanager configuration = AssemblyInfo.GetInstanceConfiguration(assembly)?.Configuration;
            if (configuration == null)
            {
                string name = AssemblyInfo.Get(assembly).ConfigurationName;
                configuration = string.IsNullOrEmpty(name) ? null : AssemblyViewConfigRepository.GetConfigByName(assembly.Document, name);
            }
            return configuration != null && configuration.AssemblyViewsConfig.IncludeOpeningsToAssembly;
        }

        private List<AssemblyInstance> GetConflictingCopies()
        {
            if (_group?.MainAssemblie == null)
            {
                return new List<AssemblyInstance>();
            }
            string mainConfiguration = AssemblyInfo.Get(_group.MainAssemblie).ConfigurationName;
            return _group.Copies.Where(c => AssemblyInfo.Get(c).ConfigurationName is string name && name != "" && name != mainConfiguration).ToList();
        }

        private void SyncCopies(IEnumerable<AssemblyInstance> copies)
        {
            Document document = _group.MainAssemblie.Document;
            Transaction own = document.IsModifiable ? null : new Transaction(document, "Assembly copies");
            own?.Start();
            AssemblyInfo info = AssemblyInfo.Get(_group.MainAssemblie);
            AssemblyViewInstanceConfig configuration = AssemblyInfo.GetInstanceConfiguration(_group.MainAssemblie);
            foreach (AssemblyInstance copy in copies)
            {
                new AssemblyInfo { DateOfCreation = info.DateOfCreation, ConfigurationGUID = info.ConfigurationGUID, ConfigurationName = info.ConfigurationName }.Persist(copy);
                if (configuration != null)
                {
                    AssemblyInfo.PersistAsOriginal(copy, configuration);
                }
            }
            own?.Commit();
        }

        /// <summary>
        /// The model elements hosted by the assembly's members that are not members yet (openings
        /// only when they belong to the assembly); a T4R configuration takes what those host too.
        /// </summary>
        public static List<ElementId> GetSmartAssembliesNewMembers(AssemblyInstance assembly, bool isT4R, bool includeOpeningsToAssembly)
        {
            Document doc = assembly.Document;
            var members = new HashSet<ElementId>(assembly.GetMemberIds());
            var result = new List<ElementId>();
            foreach (var member in members.Select(doc.GetElement).Where(e => e != null).ToList())
            {
                foreach (var hosted in HostUtils.GetHostedElements(member, ElementInfoCS.GetHostElement, isT4R))
                {
                    if (members.Contains(hosted.Id) || result.Contains(hosted.Id) || hosted is View || hosted is AssemblyInstance
                        || hosted.OwnerViewId != ElementId.InvalidElementId)
                        continue;
                    if (hosted is Opening && !includeOpeningsToAssembly)
                        continue;
                    result.Add(hosted.Id);
                }
            }
            return result;
        }
    }
}
