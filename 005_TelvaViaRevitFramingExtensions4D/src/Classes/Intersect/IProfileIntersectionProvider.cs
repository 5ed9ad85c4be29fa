namespace TelvaVia.Revit.FramingExtensions4D.Classes.Intersect
{
    /// <summary>
    /// Finds where lines through the frame meet the frame's profile.
    /// </summary>
    public interface IProfileIntersectionProvider
    {
    }
}
