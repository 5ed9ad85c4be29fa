namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>The settings of a row of noggings between studs.</summary>
    public class NoggingInfoVM : NoggingVmBase
    {
    }
}
