namespace TelvaVia.Revit.SmartAssemblies.Classes
{
    /// <summary>
    /// The licence identity of Smart Assemblies: its component id.
    /// </summary>
    public static class CurrentComponentId
    {
        public static string Id = "TelvaVia.SmartAssemblies";
    }
}
