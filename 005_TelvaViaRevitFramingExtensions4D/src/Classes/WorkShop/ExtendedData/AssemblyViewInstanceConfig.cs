using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData
{
    /// <summary>
    /// A configuration kept on one assembly (its own copy, edited for it alone), and the names of the
    /// dimensioning configurations its views use.
    /// </summary>
    public class AssemblyViewInstanceConfig
    {
        public DefaultWorkShopmanager Configuration { get; set; }


        [XmlIgnore]
        public AssemblyInstance Element { get; set; }
    }
}
