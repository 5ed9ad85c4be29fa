/*
 * Builds dimension chains for items held by a main element. Each public method gathers references
 * that have a position along the search direction: planar faces of elements, faces of cut-off
 * solids, grid lines or gravity point locations. It passes them, with the main element's end
 * faces, to ChainOfFaces. That method merges ends and items, optionally reverses them and picks
 * the side label from the width flag. It then calls the base CreateChain, which drops repeated
 * positions and makes one Revit dimension. The resulting DimensionsPair holds at most one chain,
 * and it stays empty when nothing is found or fewer than two distinct positions remain.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils.GeometryUtils;
using TelvaVia.Revit.Extentions.GravityPoint;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Config;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using PositionType = TelvaVia.WorkshopDrawings.TextNote.PositionType;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.HostedElements
{
    /// <summary>
    /// Dimensions items held by the main element (cast-in parts, sweeps, cut-out solids, grids and
    /// the gravity point) against the main element's end faces: one chain per frame line, whose
    /// references are the two end faces and the items' faces square to the search direction.
    /// </summary>
    public class CastInDimensionManager : DimensionManagerBase
    {
        /// <summary>
        /// End faces that frame the chains built from elements; the face, grid and gravity point
        /// methods take their own ends instead.
        /// </summary>
        readonly List<FaceAndReference> _mainElementEnds;
        /// <summary>
        /// When set, the merged list of ends and items is reversed before positions are
        /// deduplicated, which changes the reference kept at a shared position.
        /// </summary>
        readonly bool _reverseOrderOnEndFaces;
        readonly bool _useVisibilityFilter;
        /// <summary>
        /// Fixed for the instance: every chain gets Top/Bottom rather than Left/Right labels,
        /// whichever method is called.
        /// </summary>
        readonly bool _isWidth;

        /// <summary>Analyse the items hosted by the main element as well.</summary>
        public bool ANALYZE_HOSTED { get; set; }
        /// <summary>The items measured are concrete (masses, sweeps).</summary>
        public bool IS_CONCRETE { get; set; }

        public CastInDimensionManager(View view, Element mainElement, List<FaceAndReference> mainElementEnds, Transform mainElementTransform,
            PositionVectors pv, VisibilityFilter visibilityFilter, SmartAssembliesSettingsVM settings, CopiedGeometryHelper h,
            ElementPlanes planes, bool reverseOrderOnEndFaces = false, bool useVisibilityFilter = true)
            : this(view, mainElement, mainElementEnds, mainElementTransform, pv, false, visibilityFilter, settings, h, planes, reverseOrderOnEndFaces, useVisibilityFilter)
        {
        }

        /// <summary>The width variant (isWidth true): chains run on the top and bottom lines.</summary>
        public CastInDimensionManager(View view, Element mainElement, List<FaceAndReference> mainElementEnds, Transform mainElementTransform,
            PositionVectors pv, bool isWidth, VisibilityFilter visibilityFilter, SmartAssembliesSettingsVM settings, CopiedGeometryHelper h,
            ElementPlanes planes, bool reverseOrderOnEndFaces = false, bool useVisibilityFilter = true)
            : base(view, null)
        {
            // A null list becomes empty, so chains from elements are then framed only by the
            // items' own faces.
            _mainElementEnds = mainElementEnds ?? new List<FaceAndReference>();
            _isWidth = isWidth;
            _reverseOrderOnEndFaces = reverseOrderOnEndFaces;
            _useVisibilityFilter = useVisibilityFilter;
        }

        public DimensionsPair CastInDimensionHeight(List<FamilyInstance> castIns, XYZ searchDirection, Line line, DimensionType dt, bool measureLeft)
        {
            // Kind is read at call time, so IS_CONCRETE must be set before this call.
            return Chain(castIns, searchDirection, line, dt, measureLeft, Kind());
        }

        public DimensionsPair CastInDimensionHeightBothSides(List<FamilyInstance> castIns, XYZ searchDirection, Line leftLine, Line rightLine, DimensionType dt)
        {
            // Two separate chains over the same items, one on the left line with the left flag and
            // one on the right line with the right flag, each built as its own pair.
            return new DimensionsPair(Chain(castIns, searchDirection, leftLine, dt, true, Kind()),
                Chain(castIns, searchDirection, rightLine, dt, false, Kind()));
        }

        public DimensionsPair CastInDimensionWidth(List<FamilyInstance> castIns, XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, bool onTop)
        {
            // onTop picks both the line and the side flag, so a chain on the top line is filed as
            // top-or-left.
            return Chain(castIns, searchDirection, onTop ? topLine : bottomLine, dt, onTop, Kind());
        }

        /// <summary>Sweeps (and slab edges) go on the first line.</summary>
        public DimensionsPair SweepHeight(List<Element> sweeps, XYZ searchDirection, Line leftLine, Line rightLine, DimensionType dt)
        {
            return Chain(sweeps, searchDirection, leftLine, dt, true, DimensioningType.HostedMassesConrete);
        }

        public DimensionsPair SweepWidth(List<Element> sweeps, XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt)
        {
            return Chain(sweeps, searchDirection, topLine, dt, true, DimensioningType.HostedMassesConrete);
        }

        public DimensionsPair CutedSolidHeight(List<FaceAndReference> solidFaces, XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, bool onFirstLine, List<FaceAndReference> mainElementEnds)
        {
            // Only the solid faces square to the search direction take part; onFirstLine puts the
            // chain on the top line and the top-or-left side, otherwise on the bottom line.
            return ChainOfFaces(FacesUtilities.FindPlannarFacesByDirection(Doc, solidFaces, searchDirection, null), searchDirection,
                onFirstLine ? topLine : bottomLine, dt, onFirstLine, DimensioningType.HostedMassesConrete, mainElementEnds, new List<object>());
        }

        public DimensionsPair CutedSolidWidth(List<FaceAndReference> solidFaces, XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, bool onFirstLine, List<FaceAndReference> mainElementEnds)
        {
            // Same as the height method; only the instance's width flag changes the side label.
            return CutedSolidHeight(solidFaces, searchDirection, topLine, bottomLine, dt, onFirstLine, mainElementEnds);
        }

        /// <summary>The grids seen in the view whose lines run square to the search direction.</summary>
        public DimensionsPair GridHeight(XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, List<FaceAndReference> mainElementEnds)
        {
            // Keeps straight grids in the view whose direction is square to the search direction
            // (dot product under 1e-6), so each crosses the chain once; curved grids are left out.
            var grids = new FilteredElementCollector(Doc, View.Id).OfClass(typeof(Grid)).Cast<Grid>()
                .Where(g => g.Curve is Line l && System.Math.Abs(l.Direction.Normalize().DotProduct(searchDirection.Normalize())) < 1e-6).ToList();
            // The whole grid is the reference, and its first end point gives its position along
            // the direction.
            var faces = grids.Select(g => new FaceAndReference(new Reference(g), ((Line)g.Curve).GetEndPoint(0))).ToList();
            return ChainOfFaces(faces, searchDirection, topLine, dt, true, DimensioningType.Grid, mainElementEnds, grids.Cast<object>().ToList());
        }

        public DimensionsPair GridWidth(XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, List<FaceAndReference> mainElementEnds)
        {
            return GridHeight(searchDirection, topLine, bottomLine, dt, mainElementEnds);
        }

        /// <summary>
        /// The gravity point markers among the elements, measured from the main element's ends.
        /// </summary>
        public DimensionsPair GravityPointHeight(List<Element> elements, XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, List<FaceAndReference> mainElementEnds)
        {
            // Keeps only family instances flagged by IsElementPelreLiaGravityPoint and placed by a
            // point; a null list yields an empty pair.
            var points = (elements ?? new List<Element>()).OfType<FamilyInstance>()
                .Where(x => x.IsElementPelreLiaGravityPoint() && x.Location is LocationPoint).ToList();
            var faces = points.Select(p => new FaceAndReference(new Reference(p), ((LocationPoint)p.Location).Point)).ToList();
            return ChainOfFaces(faces, searchDirection, topLine, dt, true, DimensioningType.GravityPoint, mainElementEnds, points.Cast<object>().ToList());
        }

        public DimensionsPair GravityPointWidth(List<Element> elements, XYZ searchDirection, Line topLine, Line bottomLine, DimensionType dt, List<FaceAndReference> mainElementEnds)
        {
            return GravityPointHeight(elements, searchDirection, topLine, bottomLine, dt, mainElementEnds);
        }

        DimensioningType Kind() => IS_CONCRETE ? DimensioningType.HostedMassesConrete : DimensioningType.HostedDetailsSteel;

        /// <summary>
        /// One chain of the elements' faces square to the search direction, framed by the main
        /// element's end faces; elements the view hides are skipped when the filter is in use.
        /// </summary>
        DimensionsPair Chain<T>(List<T> elements, XYZ searchDirection, Line line, DimensionType dt, bool topOrLeft, DimensioningType kind) where T : Element
        {
            var faces = new List<FaceAndReference>();
            var measured = new List<object>();
            foreach (var e in elements ?? new List<T>())
            {
                // Hidden elements are skipped only when the filter is on and a view exists.
                if (_useVisibilityFilter && View != null && e.IsHidden(View))
                    continue;
                Transform t;
                CopiedGeometryHelper h;
                // Faces come back with a transform t, which is stored with each face.
                var byDirection = FacesUtilities.GetPlanarFacesByDirection(View, e, searchDirection, out t, out h);
                if (byDirection.Count == 0)
                    continue;
                faces.AddRange(byDirection.Select(f => new FaceAndReference(f, t)));
                // An element joins the measured list only when it gave at least one face, so the
                // dimension info names just what it measures.
                measured.Add(e);
            }
            return ChainOfFaces(faces, searchDirection, line, dt, topOrLeft, kind, _mainElementEnds, measured);
        }

        DimensionsPair ChainOfFaces(List<FaceAndReference> faces, XYZ searchDirection, Line line, DimensionType dt, bool topOrLeft,
            DimensioningType kind, List<FaceAndReference> ends, List<object> measured)
        {
            var pair = new DimensionsPair();
            // With nothing to measure or no line, an empty pair is returned and no dimension is
            // made.
            if (faces == null || faces.Count == 0 || line == null)
                return pair;
            // Ends go first, so when the list is not reversed an end face wins over an item face
            // at the same position: an end at 0 and item faces at 0 and 2 keep the end at 0 and
            // the item at 2.
            var all = new List<FaceAndReference>(ends ?? new List<FaceAndReference>());
            all.AddRange(faces);
            // Reversed, the items come first, so the item's reference is the one kept where it
            // meets an end.
            if (_reverseOrderOnEndFaces)
                all.Reverse();
            var position = _isWidth ? (topOrLeft ? PositionType.Top : PositionType.Bottom) : (topOrLeft ? PositionType.Left : PositionType.Right);
            var info = CreateChain(all, searchDirection, line, dt, kind, measured, position);
            // A null result (fewer than two distinct positions, or no dimension made) leaves the
            // pair empty; otherwise the chain goes to the side it was drawn on.
            if (info != null)
                (topOrLeft ? pair.TopOrLeftDimensions : pair.BottomOrRightDimensions).Add(info);
            return pair;
        }
    }
}
