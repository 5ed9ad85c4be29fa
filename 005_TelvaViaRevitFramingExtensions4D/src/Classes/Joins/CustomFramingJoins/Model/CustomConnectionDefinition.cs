/*
 * A connection's configuration name and its members; each member pairs a placement definition with
 * an optional member type.
 */
using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    public class CustomConnectionDefinition
    {
        public string ConfigurationName { get; set; }
        public List<CustomJoinItemWithType> Items { get; set; } = new List<CustomJoinItemWithType>();
    }
}
