using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The tag type a tag setting places.</summary>
    public class TagTemplateConfigItem : TemplatesConfigItemBase
    {
        /// <summary>
        /// A "None" entry with InvalidElementId plus the document's tag types ("Family: Type"),
        /// sorted by name. If any step throws, the entries added so far are returned unsorted.
        /// </summary>
        public static List<ElementIdAndName> GetAllTagTemplatesInDocument(Document doc)
        {
            List<ElementIdAndName> items = new List<ElementIdAndName>();
            try
            {
                items.Add(new ElementIdAndName(ElementId.InvalidElementId, Tallenex.Mui.Localization.GetString("globalListItemNone", "-- None --")));

                foreach (FamilySymbol symbol in new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>())
                {
                    if (symbol.Category != null && symbol.Category.IsTagCategory)
                        items.Add(new ElementIdAndName(symbol.Id, symbol.FamilyName + ": " + symbol.Name));
                }

                items = items.OrderBy(x => x.Name).ToList();
            }
            catch { }
            return items;
        }
    }
}
