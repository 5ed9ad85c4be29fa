namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Validation
{
    /// <summary>
    /// A validator's answer for one element: valid, or the user was asked and chose to fix it (stop
    /// the run) or to skip the element.
    /// </summary>
    public enum ValidationResult
    {
        Valid,
        Prompt_UserToFix,
        Prompt_Skip
    }
}
