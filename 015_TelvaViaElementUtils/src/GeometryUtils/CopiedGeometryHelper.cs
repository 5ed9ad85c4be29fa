using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.ElementUtils.GeometryUtils
{
    /// <summary>
    /// Reads an element's geometry once (with references, in the given view when view geometry is
    /// in use) and keeps its faces. A family instance's faces stay in its symbol's coordinates and
    /// T maps them into the model; elements without an instance have T = Identity.
    /// </summary>
    public class CopiedGeometryHelper
    {
        /// <summary>
        /// Read geometry as the view shows it (cut by the section); off while a view is being
        /// prepared.
        /// </summary>
        public static bool SM_USE_VIEW_Geometry = true;

        public class FaceAndTransform
        {
            public FaceAndTransform(Face face, Transform t) { Face = face; T = t; }
            public Face Face { get; }
            public Transform T { get; }
        }

        private readonly Element _element;
        private readonly View _view;
        private readonly bool _includeNonVisible;
        private readonly bool _useMaxVolume;

        public CopiedGeometryHelper(Element element, View view, bool includeNonVisible, bool useMaxVolume = true)
        {
            _element = element;
            _view = view;
            _includeNonVisible = includeNonVisible;
            _useMaxVolume = useMaxVolume;
            Refresh();
        }

        public Transform T { get; private set; }
        public List<Face> Faces { get; private set; } = new List<Face>();
        /// <summary>
        /// Faces with their own transforms, filled when the geometry holds several instances.
        /// </summary>
        public List<FaceAndTransform> FacesAndTransforms { get; private set; } = new List<FaceAndTransform>();

        /// <summary>
        /// Reads the geometry again (the element may have changed since).
        /// </summary>
        public void Refresh()
        {
            Faces = new List<Face>();
            FacesAndTransforms = new List<FaceAndTransform>();
            T = Transform.Identity;
            if (_element == null)
                return;
            var options = new Options { ComputeReferences = true, IncludeNonVisibleObjects = _includeNonVisible };
            if (SM_USE_VIEW_Geometry && _view != null)
                options.View = _view;
            var geometry = _element.get_Geometry(options);
            if (geometry == null)
                return;

            var found = new List<(Solid solid, Transform t)>();
            foreach (var g in geometry)
            {
                if (g is Solid s && s.Faces.Size > 0)
                    found.Add((s, Transform.Identity));
                else if (g is GeometryInstance gi)
                    foreach (var sg in gi.GetSymbolGeometry().OfType<Solid>().Where(x => x.Faces.Size > 0))
                        found.Add((sg, gi.Transform));
            }
            if (found.Count == 0)
                return;
            if (_useMaxVolume)
                found = new List<(Solid, Transform)> { found.OrderByDescending(x => x.solid.Volume).First() };

            T = found[0].t;
            Faces = found.SelectMany(x => x.solid.Faces.Cast<Face>()).ToList();
            if (found.Select(x => x.t).Distinct().Count() > 1)
                FacesAndTransforms = found.SelectMany(x => x.solid.Faces.Cast<Face>().Select(f => new FaceAndTransform(f, x.t))).ToList();
        }
    }
}
