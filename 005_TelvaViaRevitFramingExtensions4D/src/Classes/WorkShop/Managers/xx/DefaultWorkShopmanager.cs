using System;
using System.IO;
using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    /// <summary>
    /// A workshop drawing configuration (SDC): its name and identity, when it last changed, and how
    /// an assembly's views are made. Kept as an XML file named after it in the workshop drawing
    /// configuration folder.
    /// </summary>
    public class DefaultWorkShopmanager
    {
        public string ConfigurationName { get; set; } = "Default";

        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public DateTime Date { get; set; } = DateTime.Now;

        public AssemblyViewConfig AssemblyViewsConfig { get; set; } = new AssemblyViewConfig();

        /// <summary>Saves the configuration under the name given, as changed now.</summary>
        public void Persist(string configurationName)
        {
            ConfigurationName = configurationName;
            Date = DateTime.Now;
            string folder = GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath();
            Directory.CreateDirectory(folder);
            using (var stream = File.Create(Path.Combine(folder, configurationName + ".xml")))
            {
                new XmlSerializer(typeof(DefaultWorkShopmanager)).Serialize(stream, this);
            }
        }
    }
}
