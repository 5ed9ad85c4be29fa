using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.ViewModel
{
    /// <summary>
    /// A custom join as the editor shows it and as its configuration file holds it.
    /// </summary>
    public class CustomJoinVm
    {
        public CustomConnectionBase Connection { get; set; } = new CustomConnectionBase();
    }
}
