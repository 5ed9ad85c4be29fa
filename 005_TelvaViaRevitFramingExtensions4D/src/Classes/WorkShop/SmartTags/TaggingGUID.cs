namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags
{
    /// <summary>
    /// Points at a tag type or a tagging configuration: GUID holds the id ("-1" for none), Name the
    /// shown name ("Family : Type" for a tag type).
    /// </summary>
    public class TaggingGUID
    {
        public string GUID { get; set; } = "-1";
        public string Name { get; set; } = "";
    }
}
