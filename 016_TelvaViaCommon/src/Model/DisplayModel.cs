using Autodesk.Revit.DB;

namespace TelvaVia.Common.Model
{
    /// <summary>
    /// A model element as a settings list shows it: its id and its name.
    /// </summary>
    public class DisplayModel
    {
        public ElementId Id { get; set; } = ElementId.InvalidElementId;
        public string Name { get; set; } = "";
    }
}
