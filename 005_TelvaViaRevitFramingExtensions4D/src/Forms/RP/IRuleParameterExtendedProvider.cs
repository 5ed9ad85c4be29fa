using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>A group of settings of a configuration tab, named after the member (stud type) it sets up.</summary>
    public interface IRuleParameterExtendedProvider
    {
        string TAG { get; }
        string DisplayName { get; set; }
        /// <summary>The caption shown when the stud type gives no name.</summary>
        string GroupName { get; }
        StudType StudsType { get; }
    }
}
