/*
 * Builds the configuration copy an assembly keeps. It holds the workshop configuration itself,
 * plus only the dimensioning configurations whose GUID is named by a view item that creates a view
 * or a free view.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>The copy of a configuration an assembly keeps: the workshop configuration and the dimensioning configurations its views use.</summary>
    public class AssemblyViewInstanceConfigFactory
    {
        public AssemblyViewInstanceConfig Create(DefaultWorkShopmanager configuration, List<SmartAssembliesSettingsVM> dimensioningConfigurations)
        {
            // Counts only items that create a view or a free view and name a dimensioning GUID.
            // For example, if items name "A" and "B" but B's views are off, only "A" is used.
            HashSet<string> used = new HashSet<string>(configuration.AssemblyViewsConfig.AssemblyViewConfigItems
                .Where(i => i.IsCreateViewOrCreateFreeView() && i.DimensioningTemplate?.DimensioningGUID != null)
                .Select(i => i.DimensioningTemplate.DimensioningGUID.GUID));
            // A null dimensioning list gives an empty list; the configuration object is referenced
            // as it is, not copied.
            return new AssemblyViewInstanceConfig
            {
                Configuration = configuration,
                DimensionConfigurations = (dimensioningConfigurations ?? new List<SmartAssembliesSettingsVM>()).Where(d => used.Contains(d.GUID)).ToList(),
            };
        }
    }
}
