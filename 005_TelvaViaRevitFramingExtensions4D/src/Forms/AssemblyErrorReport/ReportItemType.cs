namespace TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport
{
    /// <summary>
    /// Kinds of entries in the report of an assembly's creation or update.
    /// </summary>
    public enum ReportItemType
    {
        Other_Common_Warning,
        /// <summary>The main element has no materials, so its faces can't be filtered by material.</summary>
        Warning_1,
        /// <summary>No face of the main element has one of its materials.</summary>
        Warning_2,
        CreateAssemblyError,
        GravityPointError,
        OutOff4DCapabilities,
        SettingAssemblyViewNameFailed,
        Var_AssemblyPartialUpdatedMessage,
    }
}
