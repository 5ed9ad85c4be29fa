namespace TelvaVia.Revit.FramingExtensions4D.Classes.Interfaces
{
    /// <summary>A rule for an element category (Category) or, with Category -1, an element group (GroupId).</summary>
    public interface IRuleTaggingMeasure
    {
        string Name { get; }
        int Category { get; }
        int GroupId { get; }
    }
}
