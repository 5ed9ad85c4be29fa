namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Whether the elements of a view are tagged.</summary>
    public class AssemblyViewTagTemplate
    {
        public bool CreateTag { get; set; }
    }
}
