namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>The settings of a row of nogging blocks.</summary>
    public class NoggingBlockVm : NoggingVmBase
    {
        public string GetIndexString()
        {
            return GetRomanNumberFromIndex(Index);
        }
    }
}
