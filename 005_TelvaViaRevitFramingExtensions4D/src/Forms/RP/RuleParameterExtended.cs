namespace TelvaVia.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>One setting of a group; a setting may hold further groups (ValueObject).</summary>
    public class RuleParameterExtended
    {
        public object ValueObject { get; set; }
    }
}
