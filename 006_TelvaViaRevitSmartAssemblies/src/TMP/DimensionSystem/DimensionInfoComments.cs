using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    public static class DimensionInfoComments
    {
        /// <summary>
        /// The note of a dimension from the settings: the comment of its kind's priority entry,
        /// followed, when marks are asked for, by the marks of the measured elements shown in the view.
        /// </summary>
        public static string GetDimensionComment(this DimensionInfo dimension, PriorityItemOnOff<DimensionableItemType> priorityItem, bool markComments, View view)
        {
            string comment = priorityItem?.Comment ?? "";
            if (!markComments)
                return comment;
            string marks = string.Join(", ", dimension.Elements.Where(e => !e.IsHidden(view))
                .Select(ParameterUtilsAc.GetMark).Where(m => !string.IsNullOrEmpty(m)).Distinct());
            return string.IsNullOrEmpty(comment) ? marks : string.IsNullOrEmpty(marks) ? comment : comment + " " + marks;
        }
    }
}
