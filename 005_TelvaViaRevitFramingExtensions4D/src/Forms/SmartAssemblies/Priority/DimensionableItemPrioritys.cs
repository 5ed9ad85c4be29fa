using System;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>The priority list used when the settings hold none.</summary>
    public static class DimensionableItemPrioritys
    {
        /// <summary>Every kind of item (Unknown aside), switched on, in the order the kinds are declared.</summary>
        public static List<PriorityItemOnOff<DimensionableItemType>> InitDefautPriority()
        {
            return Enum.GetValues(typeof(DimensionableItemType)).Cast<DimensionableItemType>()
                .Where(x => x != DimensionableItemType.Unknown)
                .Select(x => new PriorityItemOnOff<DimensionableItemType>(x, true))
                .ToList();
        }
    }
}
