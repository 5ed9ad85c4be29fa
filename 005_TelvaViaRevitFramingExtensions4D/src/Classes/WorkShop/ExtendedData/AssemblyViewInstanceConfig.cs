using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>
    /// A configuration kept on one assembly (its own copy, edited for it alone), and the dimensioning
    /// configurations its views use.
    /// </summary>
    public class AssemblyViewInstanceConfig
    {
        public DefaultWorkShopmanager Configuration { get; set; }

        public List<SmartAssembliesSettingsVM> DimensionConfigurations { get; set; } = new List<SmartAssembliesSettingsVM>();

        [XmlIgnore]
        public AssemblyInstance Element { get; set; }

        /// <summary>The configuration was made for this assembly alone (with its own dimensioning configurations).</summary>
        public bool IsInstanceConfiguration { get; set; }
    }
}
