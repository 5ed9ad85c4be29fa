using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// A user-defined connection: a named list of members, each with its placement and type.
    /// </summary>
    public class CustomConnectionBase
    {
        public CustomConnectionDefinition Definition { get; set; } = new CustomConnectionDefinition();
    }

    public class CustomConnectionDefinition
    {
        public string ConfigurationName { get; set; }
        public List<CustomJoinItemWithType> Items { get; set; } = new List<CustomJoinItemWithType>();
    }

    /// <summary>One member of a connection; a null TypeDefinition takes the frame's standard type.</summary>
    public class CustomJoinItemWithType
    {
        public CustomJoinItemDefinition JoinItemDefinition { get; set; } = new CustomJoinItemDefinition();
        public SerializedTypeBase TypeDefinition { get; set; }
    }

    public class CustomJoinItemDefinition
    {
        public JoinItemPossition Position { get; set; }
        public int Count { get; set; } = 1;
        public bool Rotate180 { get; set; }

        /// <summary>Member depth follows the host layer rather than the member type.</summary>
        public bool DepthByLayer { get; set; }
    }

    public enum JoinItemPossition
    {
        Start,
        Center,
        End
    }
}
