/*
 * Extends the ridge updater base for bottom profile nodes by adding ridge boxes to its opening
 * boxes once the base constructor has set up the frame and host.
 */
using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.Bounding;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Ridges.DeleteRidge;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings {
  public class BottomRidgeUpdater : RidgeUpdaterBase<BottomProfileNode> {
    public BottomRidgeUpdater(WallFramingManager wallFramingMngr, List<TelvaVia.Revit.Extentions.Calculate.Intersections.OrientedXYZBox> openingBoxes,
      DeleteRidgeReconnectPlates deletedRidgeManager) : base(
      wallFramingMngr, openingBoxes, deletedRidgeManager) {
      // Ridge boxes come from the frame's top profile nodes, oriented by the wall's start-to-end
      // direction and the FrameHost.Fv normal.
      var bottomRidgeBoxes = OrientedXyzBoxUtils.GetRidgeBoxes(FrameHost.Document, Frame.TopProfileNodes,
        Frame.CommonWallFrameInfo.StartToEndDirection.GetXYZ(), FrameHost.Fv.Normal, FrameHost);
      // Runs after the base constructor, so the ridge boxes are appended after any boxes
      // OpeningBoxes already holds.
      OpeningBoxes.AddRange(bottomRidgeBoxes);
    }
  }
}
