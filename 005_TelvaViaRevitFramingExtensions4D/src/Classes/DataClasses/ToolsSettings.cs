namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>Options of the framing tool the frame was built with.</summary>
    public class ToolsSettings
    {
        /// <summary>Sizes of wood members may be given as formulas.</summary>
        public bool EnableFormulasForWoodElements { get; set; }
    }
}
