using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// An entry of a priority list that can be switched on or off.
    /// </summary>
    public class PriorityItemOnOff<T> : INotifyPropertyChanged
    {
        private T _item;
        private bool _isSelected;

        public PriorityItemOnOff() { }

        public PriorityItemOnOff(T item, bool isSelected)
        {
            _item = item;
            _isSelected = isSelected;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public T Item { get => _item; set { _item = value; OnPropertyChanged(); } }
        public bool IsSelected { get => _isSelected; set { _isSelected = value; OnPropertyChanged(); } }

        private bool _createNote;
        private string _comment = "";

        /// <summary>The dimensions of this kind get a text note (their comment) beside them.</summary>
        public bool CreateNote { get => _createNote; set { _createNote = value; OnPropertyChanged(); } }

        /// <summary>The note written beside the dimensions of this kind.</summary>
        public string Comment { get => _comment; set { _comment = value; OnPropertyChanged(); } }

        private bool _createDimensionWithSingleHostSideReference;

        /// <summary>The entry is switched on (its items are dimensioned).</summary>
        public bool OnOff { get => IsSelected; set => IsSelected = value; }

        /// <summary>A hosted element is measured from one side of its host only, not from both.</summary>
        public bool CreateDimensionWithSingleHostSideReference
        {
            get => _createDimensionWithSingleHostSideReference;
            set { _createDimensionWithSingleHostSideReference = value; OnPropertyChanged(); }
        }
    }
}
