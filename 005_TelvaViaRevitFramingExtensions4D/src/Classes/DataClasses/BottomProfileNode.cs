namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A profile node at a low point of the profile, where both slopes rise away from it.
    /// </summary>
    public class BottomProfileNode : ProfileNode
    {
    }
}
