namespace TelvaVia.Revit.FramingExtensions4D.Resources.ML
{
    /// <summary>Names of the smart assemblies tool's texts.</summary>
    public static class SmartAssemblies
    {
        public const string warnSettingAssemblyViewNameFailed = "warnSettingAssemblyViewNameFailed";
    }
}
