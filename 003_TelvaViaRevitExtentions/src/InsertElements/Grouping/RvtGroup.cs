using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.Extentions.InsertElements.Grouping
{
    /// <summary>
    /// Reads Revit groups: a family instance belongs to the group whose element id it carries as its
    /// group id.
    /// </summary>
    public static class RvtGroup
    {
        /// <summary>
        /// The family instances standing in the space that are members of the group with the id groupID.
        /// A null space or an empty groupID gives an empty list.
        /// </summary>
        public static List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            if (space == null || space.Document == null || string.IsNullOrEmpty(groupID))
            {
                return new List<FamilyInstance>();
            }

            return new FilteredElementCollector(space.Document)
                .OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>()
                .Where(fi => fi.GroupId != ElementId.InvalidElementId && fi.GroupId.ToString() == groupID)
                .Where(fi => fi.Space?.Id == space.Id)
                .ToList();
        }
    }
}
