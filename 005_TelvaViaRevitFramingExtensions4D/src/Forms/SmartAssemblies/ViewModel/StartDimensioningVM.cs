using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using TelvaVia.Revit.WPFStyles.Base;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.ViewModel
{
    /// <summary>
    /// The start window of create / change configuration: the workshop configurations to choose
    /// from, the chosen one, and how many of the selected elements are valid.
    /// </summary>
    public class StartDimensioningVM : INotifyPropertyChanged
    {
        private string _selectedConfigurationName;

        public StartDimensioningVM(bool isSmartAssemblies, Document document, AssemblyViewConfigRepository repository)
        {
            Document = document;
            Repo = repository ?? AssemblyViewConfigRepository.GetRepository(document);
            EditConfiguration = new RelayCommandWithRS(p => Edit(), p => ShowConfigs != null);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Document Document { get; }
        public AssemblyViewConfigRepository Repo { get; private set; }
        public SelectedElementsInfo SelectedInfo { get; } = new SelectedElementsInfo();

        /// <summary>Opens the workshop configuration window on a configuration name; set by the caller.</summary>
        public Func<string, bool, SMResult> ShowConfigs { get; set; }

        public ICommand EditConfiguration { get; }

        public List<string> ConfigurationNames => Repo.Configurations.Select(c => c.Item.ConfigurationName).ToList();

        public string SelectedConfigurationName
        {
            get => _selectedConfigurationName;
            set
            {
                _selectedConfigurationName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedConfigurationName)));
            }
        }

        /// <summary>After the configuration window the list is read again and the one current there is chosen.</summary>
        private void Edit()
        {
            SMResult result = ShowConfigs(SelectedConfigurationName, false);
            Repo = AssemblyViewConfigRepository.GetRepository(Document);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConfigurationNames)));
            if (!string.IsNullOrEmpty(result?.Last) && ConfigurationNames.Contains(result.Last))
            {
                SelectedConfigurationName = result.Last;
            }
        }
    }
}
