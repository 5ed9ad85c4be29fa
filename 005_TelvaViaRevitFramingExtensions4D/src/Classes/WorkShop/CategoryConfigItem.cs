namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The category a tag setting is for.</summary>
    public class CategoryConfigItem : TemplatesConfigItemBase
    {
    }
}
