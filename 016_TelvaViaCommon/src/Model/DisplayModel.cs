using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace TelvaVia.Common.Model
{
    /// <summary>
    /// A model element as a settings list shows it: its id and its name.
    /// </summary>
    public class DisplayModel
    {
        [XmlIgnore]
        public ElementId Id { get; set; } = ElementId.InvalidElementId;

        /// <summary>The id as a settings file keeps it.</summary>
        [XmlElement("Id")]
        public int IdValue { get => Id?.IntegerValue ?? -1; set => Id = new ElementId(value); }

        public string Name { get; set; } = "";
    }
}
