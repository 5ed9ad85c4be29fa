/*
 * Builds dimension chains for the main element's cuts on the four sides of a view. CreateWidth2
 * and CreateHeightNoRule each fill a DimensionsPair by calling Add once per side, with that side's
 * cut list from EC and the line to place it on. Add picks the cuts of the requested item kind and
 * frames their faces between the first and last priority faces. CreateChain from the base class
 * then turns those faces into one dimension.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using PositionType = TelvaVia.WorkshopDrawings.TextNote.PositionType;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements
{
    /// <summary>
    /// Dimensions the cuts of the main element parsed into its ElementCuts: cuts (square to the
    /// sides), chamfers and copes (slantwise) and notches (non-standard), each side's cuts in one
    /// chain framed by the main element's extreme faces.
    /// </summary>
    public class CutsDimensionManager : DimensionManagerBase
    {
        readonly List<FaceAndReference> _priority;

        public CutsDimensionManager(CopiedGeometryHelper h, View view, DimensionType dt, ElementCuts ec,
            List<FaceAndReference> priority, VisibilityFilter visibilityFilter, MainConfig config) : base(view, dt)
        {
            EC = ec;
            // A null priority list becomes empty, so Add then makes no chain.
            _priority = priority ?? new List<FaceAndReference>();
        }

        /// <summary>Widths: the top cuts on the top line, the bottom cuts on the bottom line.</summary>
        public DimensionsPair CreateWidth2(Element mainElement, XYZ searchDirection, Line topLine, Line bottomLine, DimensionableItemType item)
        {
            var pair = new DimensionsPair();
            Add(pair.TopOrLeftDimensions, EC?.CutsTop, item, searchDirection, topLine, PositionType.Top);
            Add(pair.BottomOrRightDimensions, EC?.CutsBottom, item, searchDirection, bottomLine, PositionType.Bottom);
            return pair;
        }

        /// <summary>Heights: the left cuts on the first line, the right cuts on the second.</summary>
        public DimensionsPair CreateHeightNoRule(Element mainElement, XYZ searchDirection, Line leftLine, Line rightLine, DimensionableItemType item)
        {
            var pair = new DimensionsPair();
            Add(pair.TopOrLeftDimensions, EC?.CutsLeft, item, searchDirection, leftLine, PositionType.Left);
            Add(pair.BottomOrRightDimensions, EC?.CutsRight, item, searchDirection, rightLine, PositionType.Right);
            return pair;
        }

        /// <summary>
        /// Slantwise cuts count as chamfers and copes. Other cuts count as notches when their
        /// subtype is NonStantart, and as standard cuts otherwise; a cut with a null Info falls
        /// under the default case, since null differs from NonStantart.
        /// </summary>
        static bool IsOfItem(Cut cut, DimensionableItemType item)
        {
            switch (item)
            {
                case DimensionableItemType.Chamfers:
                case DimensionableItemType.CopesHeight:
                    return cut.IsSlatWise;
                case DimensionableItemType.Notches:
                case DimensionableItemType.NotchesHeight:
                    return !cut.IsSlatWise && cut.Info?.SubType == CutSubType.NonStantart;
                default:
                    return !cut.IsSlatWise && cut.Info?.SubType != CutSubType.NonStantart;
            }
        }

        void Add(List<DimensionInfo> to, List<Cut> cuts, DimensionableItemType item, XYZ searchDirection, Line line, PositionType position)
        {
            // Openings and cuts without faces are dropped, and a null list counts as empty.
            var chosen = (cuts ?? new List<Cut>()).Where(c => !c.IsOpening && c.FacesInCut != null && IsOfItem(c, item)).ToList();
            // Framing needs both a first and a last priority face, so with fewer than two, or with
            // no matching cut, nothing is added.
            if (chosen.Count == 0 || _priority.Count < 2)
                return;
            // The chain runs from the first priority face, through the cut faces that
            // FindPlannarFacesByDirection returns, to the last priority face. CreateChain keeps
            // one reference per position along the direction, so a cut face flush with a frame
            // face adds nothing.
            var faces = new List<FaceAndReference> { _priority.First() };
            faces.AddRange(FacesUtilities.FindPlannarFacesByDirection(Doc, chosen.SelectMany(c => c.FacesInCut).ToList(), searchDirection, null));
            faces.Add(_priority.Last());
            // The chosen cuts travel with the dimension as its items. A null result, from fewer
            // than two positions or no line, is skipped.
            var info = CreateChain(faces, searchDirection, line, DimensionType, DimensioningType.CUSTOM, chosen.Cast<object>().ToList(), position);
            if (info != null)
                to.Add(info);
        }
    }
}
