using System.Collections.Generic;
using TelvaVia.Revit.Extentions.Calculate.Intersections;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Ridges.DeleteRidge;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update
{
    /// <summary>
    /// Base of the updaters that frame around a wall's ridge nodes of type T: the boxes in
    /// OpeningBoxes are kept free like openings.
    /// </summary>
    public abstract class RidgeUpdaterBase<T> where T : ProfileNode
    {
        protected RidgeUpdaterBase(WallFramingManager wallFramingMngr, List<OrientedXYZBox> openingBoxes,
            DeleteRidgeReconnectPlates deletedRidgeManager)
        {
            FrameHost = wallFramingMngr.FrameHost;
            Frame = wallFramingMngr.Frame;
            OpeningBoxes = openingBoxes ?? new List<OrientedXYZBox>();
            DeletedRidgeManager = deletedRidgeManager;
        }

        public FrameHost FrameHost { get; }
        public TotalFrame Frame { get; }
        public List<OrientedXYZBox> OpeningBoxes { get; }
        public DeleteRidgeReconnectPlates DeletedRidgeManager { get; }
    }
}
