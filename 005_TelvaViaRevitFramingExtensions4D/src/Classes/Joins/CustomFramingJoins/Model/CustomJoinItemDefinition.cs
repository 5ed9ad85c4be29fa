namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    public class CustomJoinItemDefinition
    {
        public JoinItemPossition Position { get; set; }
        public int Count { get; set; } = 1;
        public bool Rotate180 { get; set; }

        /// <summary>Member depth follows the host layer rather than the member type.</summary>
        public bool DepthByLayer { get; set; }
    }
}
