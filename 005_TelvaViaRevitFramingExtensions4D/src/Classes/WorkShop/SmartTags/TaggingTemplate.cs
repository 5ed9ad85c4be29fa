namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>The template a detail or a view uses, named by its TaggingGUID.</summary>
    public class TaggingTemplate
    {
        public TaggingGUID TaggingGUID { get; set; } = new TaggingGUID();
    }
}
