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

    /// <summary>A member type as stored in a connection.</summary>
    [XmlInclude(typeof(SerializedTypeByDepth))]
    public abstract class SerializedTypeBase
    {
        public string FamilyName { get; set; }
        public string TypeName { get; set; }
    }

    /// <summary>A member type picked by the depth of the layer it is placed in.</summary>
    public class SerializedTypeByDepth : SerializedTypeBase
    {
        public SerializedTypeByDepth() { }

        public SerializedTypeByDepth(CommonTypeInfoBase typeInfo)
        {
            FamilyName = typeInfo.FamilyName;
            TypeName = typeInfo.TypeName;
            Depth = typeInfo.Depth;
        }

        public double Depth { get; set; }
    }
}
