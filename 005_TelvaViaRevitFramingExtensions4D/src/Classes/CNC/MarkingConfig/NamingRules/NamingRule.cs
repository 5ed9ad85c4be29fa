namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    /// <summary>
    /// Base of the rules that say how frame members are named and marked for the machine.
    /// </summary>
    public abstract class NamingRule
    {
    }
}
