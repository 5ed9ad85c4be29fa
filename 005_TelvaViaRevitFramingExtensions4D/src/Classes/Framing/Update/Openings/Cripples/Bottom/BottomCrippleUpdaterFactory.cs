/*
 * Builds the updater that handles bottom cripple studs under an opening. Create always returns a
 * BottomCrippleUpdaterCustom as the IBottomCrippleUpdater, passing on the caller's arguments plus
 * two values read from static members of OpeningUpdater. IsNewCustomCripples returns true whatever
 * manager it is given.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using TelvaVia.Revit.FramingExtensions4D.Classes.Intersect;
using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings.Cripples.Bottom {
    public static class BottomCrippleUpdaterFactory {
        public static IBottomCrippleUpdater Create(WallFramingManager frameManager, 
            FrameOpening fOpening,
            IProfileIntersectionProvider intersectManager,
            SharedSegmentAndSill openingSill, 
            CrippleStudManager bottomCrippleStudsManager, 
            string openingUid,
            double openingBottomOffset,
            bool useVerticalSegments,
            List<VerticalFrameSegment> verticalSegments,
            CustomConnectionBase block) {

            // The constructor takes its arguments in a different order from Create: the overlay
            // manager goes second, and block comes before verticalSegments and
            // useVerticalSegments, so keep this mapping aligned when either signature changes. The
            // static values are read at each call, so they must be set before Create runs.
            return new BottomCrippleUpdaterCustom(frameManager,
                                              OpeningUpdater.OverlayManagerSingelton,
                                              fOpening,
                                              intersectManager,
                                              openingSill,
                                              bottomCrippleStudsManager,
                                              openingUid,
                                              openingBottomOffset,
                                              block,
                                              verticalSegments,
                                              useVerticalSegments,
                                              OpeningUpdater._topCripplesFroBottomCrippleAllign);
        }

        /// <summary>
        /// Returns true for any manager, including null, because the argument is never inspected.
        /// </summary>
        public static bool IsNewCustomCripples(CrippleStudManager bottomCrippleStudsManager) {
            return true;
        }
    }
}
