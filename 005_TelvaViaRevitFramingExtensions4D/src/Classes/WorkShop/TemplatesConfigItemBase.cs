using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// A setting picked from a list of the document's entries. The pick is kept by name, so it
    /// carries over to another document.
    /// </summary>
    public abstract class TemplatesConfigItemBase
    {
        public string SelectedName { get; set; }

        [XmlIgnore]
        public List<ElementIdAndName> AllTemplates { get; private set; } = new List<ElementIdAndName>();

        [XmlIgnore]
        public ElementIdAndName Selected { get; set; }

        /// <summary>
        /// Offers the given entries and picks the one named SelectedName; with no such entry, the
        /// "None" entry (InvalidElementId) is picked, or the first entry when there is none.
        /// </summary>
        public void SetAllTemplates(List<ElementIdAndName> templates, Document doc)
        {
            AllTemplates = templates ?? new List<ElementIdAndName>();
            Selected = AllTemplates.FirstOrDefault(x => x.Name == SelectedName)
                ?? AllTemplates.FirstOrDefault(x => x.Id == ElementId.InvalidElementId)
                ?? AllTemplates.FirstOrDefault();
            SelectedName = Selected?.Name;
        }
    }
}
