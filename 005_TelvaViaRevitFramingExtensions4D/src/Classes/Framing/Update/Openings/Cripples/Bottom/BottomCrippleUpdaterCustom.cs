/*
 * Holds everything needed to place bottom cripples under an opening from a custom connection: the
 * frame and overlay managers, the opening with its Uid, the sill with its vertical segment, the
 * cripple stud manager, the opening's bottom offset, the connection block, the vertical segments
 * with their use flag, and the top cripples. The constructor stores each argument unchanged in a
 * get-only property, so the state is fixed once the object is built.
 */
using System.Collections.Generic;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using TelvaVia.Revit.FramingExtensions4D.Classes.Intersect;
using TelvaVia.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings.Cripples.Bottom
{
    /// <summary>
    /// Bottom cripples made from a custom connection, aligned to the top cripples already placed.
    /// </summary>
    public class BottomCrippleUpdaterCustom : IBottomCrippleUpdater
    {
        /// <summary>
        /// The opening object and its Uid come in as separate arguments, and nothing here checks
        /// that they match or that any argument is non-null.
        /// </summary>
        public BottomCrippleUpdaterCustom(WallFramingManager frameManager,
            OpeningOverlayManager overlayManager,
            FrameOpening fOpening,
            IProfileIntersectionProvider intersectManager,
            SharedSegmentAndSill openingSill,
            CrippleStudManager bottomCrippleStudsManager,
            string openingUid,
            double openingBottomOffset,
            CustomConnectionBase block,
            List<VerticalFrameSegment> verticalSegments,
            bool useVerticalSegments,
            List<VerticalFrameSegment> topCripples)
        {
            FrameManager = frameManager;
            OverlayManager = overlayManager;
            Opening = fOpening;
            IntersectManager = intersectManager;
            OpeningSill = openingSill;
            CrippleStuds = bottomCrippleStudsManager;
            OpeningUid = openingUid;
            OpeningBottomOffset = openingBottomOffset;
            Block = block;
            // The two lists are held by reference, so later changes the caller makes to them show
            // through these properties.
            VerticalSegments = verticalSegments;
            // The flag and the VerticalSegments list are stored side by side; neither is checked
            // against the other.
            UseVerticalSegments = useVerticalSegments;
            TopCripples = topCripples;
        }

        public WallFramingManager FrameManager { get; }
        public OpeningOverlayManager OverlayManager { get; }
        public FrameOpening Opening { get; }
        public IProfileIntersectionProvider IntersectManager { get; }
        public SharedSegmentAndSill OpeningSill { get; }
        public CrippleStudManager CrippleStuds { get; }
        public string OpeningUid { get; }
        public double OpeningBottomOffset { get; }
        public CustomConnectionBase Block { get; }
        public List<VerticalFrameSegment> VerticalSegments { get; }
        public bool UseVerticalSegments { get; }
        public List<VerticalFrameSegment> TopCripples { get; }
    }
}
