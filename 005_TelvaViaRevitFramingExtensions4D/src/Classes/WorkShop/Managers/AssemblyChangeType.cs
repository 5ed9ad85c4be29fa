namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers
{
    /// <summary>How an assembly stands against the configuration it was made with.</summary>
    public enum AssemblyChangeType
    {
        Unknown,
        UpToDate,
        NeedUpdate,
        ConfigurationDeleted
    }
}
