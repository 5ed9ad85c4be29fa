/*
 * Keeps the one workshop configuration the configuration window edits, in one of two modes told
 * apart by whether _instance is null. Built from a name, it reads the repository and can switch,
 * save, copy, rename and delete named configurations; built from an assembly's instance config, it
 * offers only that configuration and saves it back to the assembly. After SaveAs, Rename and
 * Delete, Reload reads the repository again, so the names and current configuration follow what is
 * on disk. PropertyChanged tells bound views which of these to reread.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.VM
{
    /// <summary>
    /// The workshop configurations the configuration window edits: the named ones of the folder, or
    /// the one an assembly keeps for itself. Saving a named one also makes it the default.
    /// </summary>
    public class WorkshopConfigManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the instance constructor; the name constructor leaves it null and reads
        /// _repository instead.
        /// </summary>
        private readonly AssemblyViewInstanceConfig _instance;
        private AssemblyViewConfigRepository _repository;
        private DefaultWorkShopmanager _current;
        private Action _showSTags;

        public WorkshopConfigManager(string currentConfigurationName)
        {
            _repository = AssemblyViewConfigRepository.GetRepository(null);
            // An empty or null name means the repository's default; if no configuration has that
            // name, the first one is used.
            string name = string.IsNullOrEmpty(currentConfigurationName) ? _repository.DefaultConfigInfo.ConfigurationName : currentConfigurationName;
            _current = _repository.GetConfiguration(name) ?? _repository.Configurations.First().Item;
        }

        public WorkshopConfigManager(AssemblyViewInstanceConfig instance)
        {
            _instance = instance;
            _current = instance.Configuration;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only ever set to true, by Save and Delete, so it tells whether anything was written
        /// during this session.
        /// </summary>
        public bool IsAnySavedChangesInSession { get; private set; }

        public List<string> ConfigurationNames => _instance != null
            ? new List<string> { _current.ConfigurationName }
            : _repository.Configurations.Select(c => c.Item.ConfigurationName).ToList();

        public string CurrentName
        {
            get => _current.ConfigurationName;
            set
            {
                // Ignored in instance mode and for null; an unknown name keeps the current
                // configuration but still raises change notifications, so bindings return to the
                // real name.
                if (_instance == null && value != null)
                {
                    _current = _repository.GetConfiguration(value) ?? _current;
                    Changed(nameof(CurrentName), nameof(CurrentConfiguration));
                }
            }
        }

        public DefaultWorkShopmanager CurrentConfiguration => _current;

        public DefaultWorkShopmanager GetCurentConfig()
        {
            return _current;
        }

        public void SetShowSTagsAction(Action showSTags)
        {
            _showSTags = showSTags;
        }

        public void ShowSTags()
        {
            _showSTags?.Invoke();
        }

        /// <summary>Writes the current configuration: to its file (as the default), or to the assembly that keeps it.</summary>
        public void Save()
        {
            if (_instance != null)
            {
                AssemblyInfo.Persist(_instance.Element, _instance, AssemblyPersistance.ConfigurationFieldName);
            }
            else
            {
                _current.Persist(_current.ConfigurationName);
                // The default name is written after the configuration itself.
                _repository.DefaultConfigInfo.ConfigurationName = _current.ConfigurationName;
                _repository.DefaultConfigInfo.Persist();
            }
            IsAnySavedChangesInSession = true;
        }

        /// <summary>Saves a copy of the current configuration under a new name and goes on with the copy.</summary>
        public void SaveAs(string name)
        {
            _current.ConfigurationName = name;
            _current.GUID = Guid.NewGuid().ToString();
            Save();
            Reload(name);
        }

        public void Rename(string name)
        {
            // The old name is kept before SaveAs renames _current. Example: renaming A to B saves
            // B, deletes A's file, then reloads so the list shows B and not A.
            string old = _current.ConfigurationName;
            SaveAs(name);
            DeleteFile(_repository.Configurations.FirstOrDefault(c => c.Item.ConfigurationName == old)?.FilePath);
            Reload(name);
        }

        /// <summary>Deletes the current configuration's file; the default (or first) one becomes current, and the default.</summary>
        public void Delete()
        {
            // With fewer than two configurations nothing is deleted, so the First() fallbacks
            // always find one.
            if (_repository.Configurations.Count < 2)
            {
                return;
            }
            DeleteFile(_repository.Configurations.FirstOrDefault(c => c.Item.ConfigurationName == _current.ConfigurationName)?.FilePath);
            IsAnySavedChangesInSession = true;
            Reload(null);
            _repository.DefaultConfigInfo.ConfigurationName = _current.ConfigurationName;
            _repository.DefaultConfigInfo.Persist();
        }

        private static void DeleteFile(string path)
        {
            // Null, empty or missing paths are skipped, so a configuration without a file is left
            // as is.
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private void Reload(string name)
        {
            _repository = AssemblyViewConfigRepository.GetRepository(null);
            _current = _repository.GetConfiguration(name ?? _repository.DefaultConfigInfo.ConfigurationName) ?? _repository.Configurations.First().Item;
            Changed(nameof(ConfigurationNames), nameof(CurrentName), nameof(CurrentConfiguration));
        }

        private void Changed(params string[] names)
        {
            foreach (string name in names)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
