using System;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartAssemblies
{
    /// <summary>
    /// What the workshop configuration window offers when Smart Assemblies opens it, and how it opens
    /// a view's dimensioning configuration (modeless?, configuration to activate) -> window result.
    /// </summary>
    public class AssemblyViewConfigVisibility
    {
        public Func<bool, object, bool?> ShowDimensionigWindow { get; set; }

        public static AssemblyViewConfigVisibility GetSmartAssembliesSettings()
        {
            return new AssemblyViewConfigVisibility();
        }
    }
}
