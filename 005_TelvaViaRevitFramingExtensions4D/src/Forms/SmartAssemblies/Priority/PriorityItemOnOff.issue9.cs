namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    public partial class PriorityItemOnOff<T>
    {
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
