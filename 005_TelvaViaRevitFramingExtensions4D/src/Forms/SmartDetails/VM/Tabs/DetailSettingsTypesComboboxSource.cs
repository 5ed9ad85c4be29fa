/*
 * Holds two lists of element entries for binding to combo boxes. Replacing either list raises
 * PropertyChanged so bound views refresh. Both lists are left out of XML serialization.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.VM;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class DetailSettingsTypesComboboxSource : INotifyPropertyChanged
    {
        private List<ElementAndIdAndName> _allStructuralTypes = new List<ElementAndIdAndName>();
        [XmlIgnore]
        public List<ElementAndIdAndName> AllStructuralTypes
        {
            get
            {
                return _allStructuralTypes;
            }
            set
            {
                _allStructuralTypes = value;
                // Fires only when the whole list is reassigned, so adding items to the existing
                // list notifies nothing.
                OnPropertyChanged();
            }
        }
        private List<ElementAndIdAndName> _lineBasedTypes = new List<ElementAndIdAndName>();
        [XmlIgnore]
        public List<ElementAndIdAndName> LineBasedTypes
        {
            get
            {
                return _lineBasedTypes;
            }
            set
            {
                _lineBasedTypes = value;
                OnPropertyChanged();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills the name in from the calling setter, for example
        /// "LineBasedTypes".
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
