using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Edges
{
    /// <summary>
    /// Finds, among edges of a geometry, the straight edges lying across a direction that are
    /// farthest back and farthest forward along it (the two edges a width or height is measured
    /// between). Edges are mapped to the model by the geometry's transform.
    /// </summary>
    public class EdgeFinder
    {
        private readonly View _view;
        private readonly Transform _transform;
        private readonly bool _preferEdgesInViewPlane;
        private readonly XYZ _direction;

        public EdgeFinder(View view, Transform transform, List<Face> faces, bool preferEdgesInViewPlane, XYZ searchDirection)
        {
            _view = view;
            _transform = transform ?? Transform.Identity;
            _preferEdgesInViewPlane = preferEdgesInViewPlane;
            _direction = searchDirection.Normalize();
            AllEdges = faces.SelectMany(f => f.EdgeLoops.Cast<EdgeArray>().SelectMany(l => l.Cast<Edge>())).Distinct().ToList();
        }

        public List<Edge> AllEdges { get; set; }

        /// <summary>
        /// first: the edge across the direction lying farthest back; second: the one lying
        /// farthest forward. With edges in the view plane preferred, edges seen end-on count only
        /// when no other edge lies across. Both stay as they are when no edge lies across.
        /// </summary>
        public void GetMostDistantEdges(ref Edge first, ref Edge second)
        {
            var across = AllEdges.Where(e => e.AsCurve() is Line l && Math.Abs(_transform.OfVector(l.Direction).Normalize().DotProduct(_direction)) < 1e-6).ToList();
            if (_preferEdgesInViewPlane && _view != null)
            {
                var inPlane = across.Where(e => Math.Abs(_transform.OfVector(((Line)e.AsCurve()).Direction).Normalize().DotProduct(_view.ViewDirection)) < 1e-6).ToList();
                if (inPlane.Count > 0)
                    across = inPlane;
            }
            if (across.Count == 0)
                return;
            double At(Edge e) => _transform.OfPoint(e.Evaluate(0.5)).DotProduct(_direction);
            first = across.OrderBy(At).First();
            second = across.OrderBy(At).Last();
        }
    }
}
