namespace TelvaVia.Revit.FramingExtensions4D.Resources.ML
{
    /// <summary>
    /// User texts of the smart assemblies tool, by the names in SmartAssemblies.
    /// </summary>
    public static class SmartAssembliesML
    {
        public static string GetString(string name)
        {
            return Tallenex.Mui.Localization.GetString(name);
        }
    }
}
