using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.Revit.SmartAssemblies.TMP.ToExtensions;
using TextNote = TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// Finds openings and holes through the inner edge loops of an element's faces: the faces
    /// joined to a face across the edges of one of its inner loops line that opening or hole.
    /// </summary>
    public class ClosedLoopByEdgesParser
    {
        private readonly View _view;
        private readonly Element _element;
        private readonly List<FaceAndReference> _faces;
        private readonly Transform _transform;
        private readonly Options _options;
        private readonly PositionVectors _pv;

        public ClosedLoopByEdgesParser(View v, Element element, List<FaceAndReference> faces, Transform transform, Options options, PositionVectors pv)
        {
            _view = v;
            _element = element;
            _faces = faces;
            _transform = transform;
            _options = options;
            _pv = pv;
        }

        /// <summary>
        /// The loops through the faces square to the plane's normal (the faces that face along
        /// it), each once, with what GetCutType finds them to be; only loops that pass
        /// IsInnerLoop are kept.
        /// </summary>
        public List<ClosedFaceLoop> IsFaceInClosedInnerLoop(Plane planePerpendicularToFacesToSearchFor)
        {
            var result = new List<ClosedFaceLoop>();
            Document doc = _element.Document;
            XYZ normal = planePerpendicularToFacesToSearchFor.Normal;
            foreach (FaceAndReference face in _faces.Where(f => f.Face != null && f.GetNormal() != null && f.GetNormal().CrossProduct(normal).IsZeroLength()))
            {
                for (int i = 1; i < face.Face.EdgeLoops.Size; i++)
                {
                    List<FaceAndReference> lining = LiningFaces(face, face.Face.EdgeLoops.get_Item(i), doc);
                    if (lining.Count < 2 || !FaceParser.IsInnerLoop(_element, lining, _transform, _options))
                        continue;
                    Plane center = ElementCutsParser.GetCenterPlaneOfFaces(lining, normal);
                    TypeOfCut type = FaceParser.GetCutType(_element, lining, planePerpendicularToFacesToSearchFor, _transform, _options,
                        out TextNote.PositionType position, out List<FaceAndReference> sideFaces, center);
                    var loop = new ClosedFaceLoop(lining, true, _transform, type, position, sideFaces);
                    if (!result.Any(x => ClosedFaceLoop.IsSame(x, loop, doc)))
                        result.Add(loop);
                }
            }
            return result;
        }

        private List<FaceAndReference> LiningFaces(FaceAndReference face, EdgeArray loop, Document doc)
        {
            var lining = new List<FaceAndReference>();
            foreach (Edge edge in loop)
            {
                Face other = ReferenceEquals(edge.GetFace(0), face.Face) ? edge.GetFace(1) : edge.GetFace(0);
                if (other == null || lining.Any(x => x.IsEqualTo(other, doc)))
                    continue;
                lining.Add(_faces.FirstOrDefault(x => x.IsEqualTo(other, doc)) ?? new FaceAndReference(other, face.T));
            }
            return lining;
        }
    }
}
