using System;
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TreeViewModels;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Dimensions
{
    /// <summary>
    /// Shows the dimensioning configurations of framing assemblies; the host tool sets where their
    /// tree comes from.
    /// </summary>
    public static class FramingAssemblyDimensionConfigurationsShower
    {
        /// <summary>Makes the provider of the configurations tree, one per showing.</summary>
        public static Func<IValueProvider<MainTreeViewModel>> GetDimensioningViewModel { get; set; }
    }
}
