using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System.Collections.Generic;

namespace TelvaVia.Revit.Extentions.InsertElements.VirtualGrid.Grouping
{
    /// <summary>
    /// Finds the family instances of one space that belong to one group.
    /// </summary>
    public interface IGroupingManager
    {
        List<FamilyInstance> GetGroupElementsVG(Space space, string groupID);
    }
}
