/*
 * A settings view model that keeps a list of pairs, each linking a category chooser with a tag
 * template chooser. The Document constructor fills the list with two pairs whose choosers get the
 * same candidate lists. GetAllTagtemplatesInDocument supplies the category candidates: a "None"
 * entry plus the rebar, coupler and structural framing categories, sorted by name.
 */
using Autodesk.Revit.DB;

using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.VM;

using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    public class TagSettingsVM : SettingsVMBase
    {
        private List<TagSettingsPair> _tagCategoryItems = new List<TagSettingsPair>();
        public List<TagSettingsPair> TagCategoryItems
        {
            get
            {
                return _tagCategoryItems;
            }
            set
            {
                _tagCategoryItems = value;
            }
        }

        /// <summary>
        /// Leaves the list empty.
        /// </summary>
        public TagSettingsVM()
        {
        }

        public TagSettingsVM(Document doc)
        {
            TestInit(doc);
        }

        /// <summary>
        /// Replaces any existing list and queries the document again for each pair, so both pairs
        /// start with identical, separately built choices.
        /// </summary>
        private void TestInit(Document doc)
        {

            TagCategoryItems = new List<TagSettingsPair>();

            TagSettingsPair ts1 = new TagSettingsPair();
            TagSettingsPair ts2 = new TagSettingsPair();

            ts1.Cat = new CategoryConfigItem();
            // The category chooser takes this class's category list, while the template chooser
            // below takes TagTemplateConfigItem's own list.
            ts1.Cat.SetAllTemplates(GetAllTagtemplatesInDocument(doc), doc);
            ts1.ConfigItem = new TagTemplateConfigItem();           
            ts1.ConfigItem.SetAllTemplates(TagTemplateConfigItem.GetAllTagTemplatesInDocument(doc), doc);

            ts2.Cat = new CategoryConfigItem();
            ts2.Cat.SetAllTemplates(GetAllTagtemplatesInDocument(doc), doc);
            ts2.ConfigItem = new TagTemplateConfigItem();
            ts2.ConfigItem.SetAllTemplates(TagTemplateConfigItem.GetAllTagTemplatesInDocument(doc), doc);

            TagCategoryItems.Add(ts1);
            TagCategoryItems.Add(ts2);
        }



        public static List<ElementIdAndName> GetAllTagtemplatesInDocument(Document doc)
        {
            List<BuiltInCategory> cats = new List<BuiltInCategory>();
            cats.Add(BuiltInCategory.OST_Rebar);
            cats.Add(BuiltInCategory.OST_Coupler);
            cats.Add(BuiltInCategory.OST_StructuralFraming);

            List<ElementIdAndName> items = new List<ElementIdAndName>();
            try
            {
                // The "None" entry carries InvalidElementId; after sorting it sits wherever its
                // localized text falls, not necessarily first.
                items.Add(new ElementIdAndName(ElementId.InvalidElementId, Tallenex.Mui.Localization.GetString("globalListItemNone", "-- None --")));

                foreach (var item in cats)
                {
                    items.Add(new ElementIdAndName(new ElementId(item), doc.Settings.Categories.get_Item(item).Name));
                }

                items = items.OrderBy(x => x.Name).ToList();
            }
            catch { }
            // On an exception the sort is skipped and the partly built, unsorted list is returned.
            return items;
        }
    }

    /// <summary>
    /// Plain holder tying one category choice to one tag template choice.
    /// </summary>
    public class TagSettingsPair 
    {
        public CategoryConfigItem Cat { get; set; }
        public TagTemplateConfigItem ConfigItem { get; set; }
    }
}
