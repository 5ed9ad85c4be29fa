using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>One member of a connection; a null TypeDefinition takes the frame's standard type.</summary>
    public class CustomJoinItemWithType
    {
        public CustomJoinItemDefinition JoinItemDefinition { get; set; } = new CustomJoinItemDefinition();
        public SerializedTypeBase TypeDefinition { get; set; }
    }
}
