/*
 * Holds one template file path for WPF binding and raises PropertyChanged when the path changes,
 * so bound views refresh. The lazily built Browse command opens a file picker seeded with the
 * current path. It stores the chosen file only if the optional validator from SetPathValidator
 * accepts it, or if no validator is set. Title and Browse are excluded from XML serialization.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Input;
using TelvaVia.Revit.WPFStyles.Base;


namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    public class ConfigureRevitTemplateFilesConfigItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local before the null check keeps a handler that
            // unsubscribes between check and call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private string _fullPath = "";
        public string FullPath
        {
            get
            {
                return _fullPath;
            }
            set
            {
                _fullPath = value;
                OnPropertyChanged("FullPath");
            }
        }

        public bool IsSelected { get; set; }


        [XmlIgnore]
        public string Title { get; set; }

        [XmlIgnore]
        public ICommand Browse
        {
            get
            {
                // The command is built on first access and then reused, unless the setter replaces
                // it.
                if (_browse == null)
                {
                    _browse = new RelayCommandWithRS(param => BrowseForFile(), param => true);
                }
                return _browse;
            }
            set
            {
                _browse = value;
            }
        }

        private void BrowseForFile()
        {
            // Any exception from the picker or the validator is swallowed, so the command never
            // throws to the view.
            try
            {
                string result = xxUtils.BrowseForFile(FullPath);
                // A null result leaves FullPath unchanged.
                if (result != null)
                {
                    if (_validator != null)
                    {
                        // A rejected path is dropped silently and FullPath keeps its old value.
                        if (_validator.Invoke(result))
                        {
                            FullPath = result;
                        }
                    }
                    else
                    {
                        FullPath = result;
                    }
                }
            }
            catch
            {
            }
        }

        private Func<string, bool> _validator;
        private ICommand _browse;

        /// <summary>
        /// Passing null makes later browses accept any chosen file.
        /// </summary>
        public void SetPathValidator(Func<string, bool> validator)
        {
            _validator = validator;
        }
    }
}
