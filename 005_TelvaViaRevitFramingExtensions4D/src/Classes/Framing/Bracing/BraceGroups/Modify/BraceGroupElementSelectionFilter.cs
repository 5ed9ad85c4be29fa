/*
 * Limits Revit picking to elements that pass a wrapped stud filter and are also found among a
 * bracing group's beams in their wall frame. AllowElement asks the injected filter first, then
 * looks up the element's frame and searches it by UniqueId.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses;
using TelvaVia.Revit.FramingExtensions4D.Classes.Selection;
using TelvaVia.Revit.FramingExtensions4D.Classes.Services.Search;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Bracing.BraceGroups.Modify
{
    public class BraceGroupElementSelectionFilter : ISelectionFilter
    {
        private readonly ISelectionFilter _studFilter;

        public BraceGroupElementSelectionFilter(ISelectionFilter studFilter)
        {
            _studFilter = studFilter;
        }

        public bool AllowElement(Element elem)
        {
            // The cheaper stud check runs first, so frame lookup only happens for candidate studs.
            if (_studFilter.AllowElement(elem))
            {
                // Any exception during lookup is swallowed, so the element is rejected and picking
                // continues.
                try
                {
                    TotalFrame frame = ExtractFrameRelatedDataFromElement.GetFrameFromStud(elem, null);
                    if (frame != null && frame.CommonWallFrameInfo != null)
                    {
                        // Only a non-null placement counts as group membership.
                        var memberPlacement = frame.SearchBracingGroupBeams(elem.UniqueId);
                        if (memberPlacement != null)
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            // Sub-element references such as faces or edges are always rejected.
            return false;
        }
    }
}
