using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes
{
    /// <summary>A member type as stored in a connection.</summary>
    [XmlInclude(typeof(SerializedTypeByDepth))]
    public abstract class SerializedTypeBase
    {
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
    }
}
