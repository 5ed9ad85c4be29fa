/*
 * Lets the user pick one framed opening and toggles how its frame-end intersection is resolved:
 * either the frame end is deleted or the opening elements are. The opening is looked up by id in
 * the picked owner's frame. Its setting is flipped, the frame is saved back onto its host's main
 * layer, and then the host's framing updater is run on that frame.
 */
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.Bounding;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update;
using TelvaVia.Revit.FramingExtensions4D.Classes.Selection;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Services {
    public class ReverseOpeningFrameEndIntersectionService {
        private UIDocument _uiDoc;
        public ReverseOpeningFrameEndIntersectionService(UIDocument uiDoc) {
            _uiDoc = uiDoc;
        }

        public Result PromptToReverseDeleteType() {
            var returnValue = Result.Cancelled;
            try {
                var element = FramedHostObjectSelectionManager.GetSingleOpeningAndFrame(_uiDoc, out string openingId, out var frameOwner, true, true, false);
                // The selection is cleared right after picking, whether or not a usable opening
                // was returned.
                SelectionUtils.ClearSelection(_uiDoc);
                if(!string.IsNullOrWhiteSpace(openingId) && frameOwner != null && frameOwner.FrameHost != null) {
                    // Only the owner's first frame is searched for the opening.
                    var frame = frameOwner.Frames[0];
                    var opening = FrameOpeningUtils.FindOpening(frame, openingId);
                    if(opening != null) {
                        opening.InstanceSettings.FrameEndIntersectionResolveType = Flip(opening.InstanceSettings.FrameEndIntersectionResolveType);
                        frame.PersistOn(frameOwner.FrameHost, frame.LayerInfo.MainLayer);
                        var updater = FramingUpdater.GetUpdaterForFrame(frameOwner.FrameHost, frame);
                        // The result stays Cancelled unless this call returns false. Any exception
                        // thrown along the way is swallowed and also leaves Cancelled.
                        var updateResults = updater.Update(frame);
                        if(!updateResults) {
                            returnValue = Result.Succeeded;
                        }
                    }
                }
            } catch { }
            return returnValue;
        }

        /// <summary>
        /// Any value other than DeleteFrameEnd maps to DeleteFrameEnd. So DeleteFrameEnd becomes
        /// DeleteOpeningElements, and DeleteOpeningElements becomes DeleteFrameEnd.
        /// </summary>
        private OpeningFrameEndIntersectsResolveType Flip(OpeningFrameEndIntersectsResolveType resolveType) {
            if(resolveType == OpeningFrameEndIntersectsResolveType.DeleteFrameEnd) {
                return OpeningFrameEndIntersectsResolveType.DeleteOpeningElements;
            } else {
                return OpeningFrameEndIntersectsResolveType.DeleteFrameEnd;
            }
        }

    }
}
