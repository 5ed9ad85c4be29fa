namespace TelvaVia.Revit.SmartAssemblies.Applications
{
    /// <summary>
    /// The model updater that marks assemblies whose members changed. Commands that change
    /// assemblies themselves switch it off while they run.
    /// </summary>
    public static class SmartAssembliesModifiedUpdater
    {
        public static bool ALLOW_TO_EXECUTE = true;
    }
}
