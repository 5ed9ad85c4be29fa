/*
 * Fulfils the grouping contract for virtual grids by forwarding the lookup of a space's grouped
 * family instances to a static group helper.
 */
using TelvaVia.Revit.Extentions.InsertElements.VirtualGrid.Grouping;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System.Collections.Generic;

namespace TelvaVia.Revit.Extentions.InsertElements.VirtualGrid
{
    public class VirtualGridGroupingManager : IGroupingManager
    {
        /// <summary>
        /// Both arguments pass through unchanged and the helper's list is returned as is, so this
        /// method adds no checks of its own.
        /// </summary>
        public List<FamilyInstance> GetGroupElementsVG(Space space, string groupID)
        {
            return TelvaVia.Revit.Extentions.InsertElements.Grouping.RvtGroup.GetGroupElementsVG(space, groupID);
        }
    }
}
