namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    public partial class PriorityItemOnOff<T>
    {
        private bool _createNote;
        private string _comment = "";

        /// <summary>The dimensions of this kind get a text note (their comment) beside them.</summary>
        public bool CreateNote { get => _createNote; set { _createNote = value; OnPropertyChanged(); } }

        /// <summary>The note written beside the dimensions of this kind.</summary>
        public string Comment { get => _comment; set { _comment = value; OnPropertyChanged(); } }
    }
}
