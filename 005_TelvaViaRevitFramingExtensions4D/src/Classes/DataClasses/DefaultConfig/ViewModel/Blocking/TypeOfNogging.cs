namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Blocking
{
    /// <summary>The kind of nogging an editor model edits.</summary>
    public enum TypeOfNogging
    {
        Block
    }
}
