using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A corner of a wall's top profile. A ridge node is one where the profile changes slope and a
    /// ridge member of the node's size sits.
    /// </summary>
    [XmlInclude(typeof(BottomProfileNode))]
    public class ProfileNode
    {
        public XYZSerializable Point { get; set; } = new XYZSerializable();
        public bool IsRidge { get; set; }
        public double Size { get; set; }
    }
}
