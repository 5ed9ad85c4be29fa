/*
 * Builds an oriented box around a framing family instance from its location curve, facing
 * direction, side offsets and height, then tests lines against that box or draws it. The
 * constructor computes the box once and stores it, and the intersection test and drawing both read
 * only that stored box. Any exception while building leaves the box null. IsIntersecting and Draw
 * catch exceptions and return false or do nothing.
 */
using TelvaVia.Geometry;
using TelvaVia.Revit.Extentions.Calculate.Intersections;
using TelvaVia.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Bounding
{
    public class OrientedBoundingBoxFromElement
    {
        private OrientedXYZBox _box;
        public FamilyInstance Element;


        public OrientedBoundingBoxFromElement(FamilyInstance element, bool isNotVerticalElement = false)
        {
            Element = element;
            _box = CalculateBox(element, isNotVerticalElement);
        }

        public OrientedXYZBox GetBox()
        {
            return _box;
        }

        public OrientedXYZBox CalculateBox(FamilyInstance element, bool isNotVerticalElement = false)
        {
            OrientedXYZBox box = null;
            try
            {
                // End index 0 gives the start point and index 1 the end point of the same location
                // curve.
                XYZ startPoint = CurveUtils.GetEndPoint(
                    LocationUtils.GetLocationCurveCurve(element), 0);
                XYZ endPoint = CurveUtils.GetEndPoint(
                   LocationUtils.GetLocationCurveCurve(element), 1);
                BeamOpenClosedFaceUtils.GetFaseSideOffset(element, out double facingSize,
      out double backSize);
                double H = FramingBeamUtils.GetH(element);

                XYZ curveDir = LocationUtils.GetVectorOfElementLocationLine(element);
                // The cross product is perpendicular to both the curve and the facing direction,
                // so the end points sit H/2 either side along it; for example, H = 2 puts them 1
                // unit each way.
                XYZ newSideVector = curveDir.CrossProduct(element.FacingOrientation);


                // The start points are offset along the facing axis by the face and back sizes,
                // while the end points are offset across the height direction.
                box = new OrientedXYZBox(
                    startPoint + (element.FacingOrientation * facingSize),
                    startPoint + ((element.FacingOrientation.Negate()) * backSize),
                    endPoint + newSideVector * H / 2,
                    endPoint + newSideVector.Negate() * H / 2, element.FacingOrientation, newSideVector, isNotVerticalElement);


            }
            catch { }

            return box;
        }

        public bool IsIntersecting(Line line, FamilySymbol fs, XYZ desiredFacingOrienatation,
            bool includeIntersectionsOnEdge=true)
        {
            try
            {
                // Four beam lines are built for the symbol placed along the line with the desired
                // facing, and these are checked together with the line itself.
                OrientedXyzBoxUtils.GetBeamLines(line, fs, desiredFacingOrienatation,
                  out Line line1, out Line line2, out Line line3, out Line line4);
                return OrientedXyzBoxUtils.IsIntersectingBox(_box, line, line1, line2, line3, line4, includeIntersectionsOnEdge);

            }
            catch (System.Exception)
            {
            }

            return false;
        }

        public void Draw(Document doc)
        {
            try
            {
                _box.DrawBox(doc);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
