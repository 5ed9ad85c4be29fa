namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel
{
    /// <summary>Why an editor form was opened.</summary>
    public enum FormShowReason
    {
        Create,
        Modify
    }
}
