using System;
using System.Collections.Generic;
using TelvaVia.CommonControls.UI.MessageBoxEx;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.MessageBoxWpfTemplates
{
    /// <summary>The save-as dialog of an assembly's configurations: which assembly, and the names to save under.</summary>
    public class SaveAsViewModel : IClosableViewModel
    {
        public event Action CloseEvent;

        public string AssemblyName { get; set; }
        public string Category { get; set; }
        public string FamilyAndType { get; set; }
        public string Mark { get; set; }

        public List<ConfigurationNaming> ConfigurationNames { get; set; } = new List<ConfigurationNaming>();

        public void Close()
        {
            CloseEvent?.Invoke();
        }
    }
}
