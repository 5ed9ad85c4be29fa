/*
 * Exposes a TaggingConfiguration through the shared ModelWrapper base, so its Name is read and
 * written through the base's GetValue and SetValue instead of on the model directly.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags;
using TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartTags.BusinessLogic.Model.Rule
{
    public class TaggingConfigurationWrapper : ModelWrapper<TaggingConfiguration>
    {
        public TaggingConfigurationWrapper(TaggingConfiguration m) : base(m)
        {
        }

        public string Name
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetValue(value);
            }
        }
    }
}
