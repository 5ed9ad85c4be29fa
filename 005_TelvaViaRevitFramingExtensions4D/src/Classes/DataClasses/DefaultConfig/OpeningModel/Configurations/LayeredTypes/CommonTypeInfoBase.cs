using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes
{
    /// <summary>
    /// A member type by family and type name, with the depth it is chosen for.
    /// </summary>
    public class CommonTypeInfoBase
    {
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
        public double Depth { get; set; }
    }
}
