/*
 * Pairs a closed loop of faces describing an opening or hole with a list of faces, and chooses on
 * which side of the host element a text note for that opening goes. Each pick method takes the
 * middle of the loop's face origins and measures its distance to the planes of the first and last
 * faces in the host's side list. It returns the side whose plane is farther away, with ties going
 * to Right or Bottom. If the loop is null or any step throws, the caller's default is returned
 * unchanged.
 */
using TelvaVia.Geometry;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using TelvaVia.WorkshopDrawings;
using TextNote = TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    public class OpeningHoleAndFaces
    {
        public List<FaceAndReference> Faces
        {
            get
            {
                return _faces;
            }
            set
            {
                _faces = value;
            }
        }

        List<FaceAndReference> _faces = new List<FaceAndReference>();

        ClosedFaceLoop _openingOrHole;

        public ClosedFaceLoop OpeningOrHole
        {
            get
            {
                return _openingOrHole;
            }

            set
            {
                _openingOrHole = value;
            }
        }

        /// <summary>
        /// Stores both arguments as given, so a null list here replaces the empty default list.
        /// </summary>
        public OpeningHoleAndFaces(ClosedFaceLoop openingOrHole, List<FaceAndReference> faces)
        {
            _openingOrHole = openingOrHole;
            _faces = faces;
        }

        /// <summary>
        /// The first item of mainElementLeftRight is read as the left side and the last as the
        /// right; a one-item list makes both distances equal and gives Right. Example: a middle
        /// point 2 from the left plane and 1 from the right gives Left.
        /// </summary>
        internal TextNote.PositionType PickLeftOrRightPossitionCloserToSides(View view, List<FaceAndReference> mainElementLeftRight, TextNote.PositionType defaultPossition)
        {
            var result = defaultPossition;
            try
            {
                if (OpeningOrHole != null)
                {
                    var viewPlane = PlaneUtils.NewPlane(view.ViewDirection, view.Origin);

                    var leftSidePlane = mainElementLeftRight.FirstOrDefault().GetPlane();
                    var rightSidePlane = mainElementLeftRight.LastOrDefault().GetPlane();

                    var origins = OpeningOrHole.Faces.Select(x => x.GetOrigin()).ToList();
                    var proj = origins.Select(x => ProjectionUtils.PointProjectionOnPlane(viewPlane, x)).ToList();
                    // The measured point is the middle of the face origins in model space.
                    var mid = origins.GetMiddlePoint();
                    var leftP = mid.DistanceTo(ProjectionUtils.PointProjectionOnPlane(leftSidePlane, mid));
                    var rightP = mid.DistanceTo(ProjectionUtils.PointProjectionOnPlane(rightSidePlane, mid));

                    result = TextNote.PositionType.Right;
                    if (rightP < leftP)
                    {
                        result = TextNote.PositionType.Left;
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// The first item is read as the top side and the last as the bottom; a middle point 1 from
        /// the bottom plane and 3 from the top gives Top, and equal distances give Bottom.
        /// </summary>
        internal TextNote.PositionType PickTopBottomPossitionCloserToSides(View view, List<FaceAndReference> mainElementTopBottom, TextNote.PositionType defaultPossition)
        {
            var result = defaultPossition;
            try
            {
                if (OpeningOrHole != null)
                {
                    var viewPlane = PlaneUtils.NewPlane(view.ViewDirection, view.Origin);

                    var topSidePlane = mainElementTopBottom.FirstOrDefault().GetPlane();
                    var bottomSidePlane = mainElementTopBottom.LastOrDefault().GetPlane();

                    var origins = OpeningOrHole.Faces.Select(x => x.GetOrigin()).ToList();
                    var proj = origins.Select(x => ProjectionUtils.PointProjectionOnPlane(viewPlane, x)).ToList();
                    var mid = origins.GetMiddlePoint();
                    var topP = mid.DistanceTo(ProjectionUtils.PointProjectionOnPlane(topSidePlane, mid));
                    var bottomP = mid.DistanceTo(ProjectionUtils.PointProjectionOnPlane(bottomSidePlane, mid));

                    result = TextNote.PositionType.Bottom;
                    if (bottomP < topP)
                    {
                        result = TextNote.PositionType.Top;
                    }
                }
            }
            catch { }

            return result;
        }
    }
}
