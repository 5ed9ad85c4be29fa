using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>
    /// Measures an element in the active view: one dimension along the view's right direction and one
    /// along its up direction, each through the element's planar faces that are square to it, placed
    /// beside the element on the sides the rule gives.
    /// </summary>
    public class ElementMeasurerGeneric
    {
        // Distance of a dimension line from the element on paper (10 mm in feet); the view scale
        // turns it into model length.
        private const double DimensionLineOffsetOnPaper = 10 / 304.8;

        private readonly UIDocument _uiDoc;

        public Dimensioner Dimensioner { get; }

        public ElementMeasurerGeneric(UIDocument uiDoc)
        {
            _uiDoc = uiDoc;
            Dimensioner = new Dimensioner(uiDoc.Document);
        }

        /// <summary>
        /// The dimensions created for the element; none when the rule does not measure.
        /// </summary>
        public IList<Dimension> MeasureElement(Element item, ElementMeasureRule rule)
        {
            var dimensions = new List<Dimension>();
            if (item == null || rule == null || !rule.Measure)
            {
                return dimensions;
            }

            View view = _uiDoc.ActiveView;
            foreach (MeasurementBase measurement in GetMeasurements(item, rule, view))
            {
                Dimension dimension = Dimensioner.Dimension(view, measurement);
                if (dimension != null)
                {
                    dimensions.Add(dimension);
                }
            }

            return dimensions;
        }

        public IList<MeasurementBase> GetMeasurements(Element item, ElementMeasureRule rule, View view)
        {
            var measurements = new List<MeasurementBase>();
            BoundingBoxXYZ box = item.get_BoundingBox(view);
            if (box == null)
            {
                return measurements;
            }

            List<PlanarFace> faces = GetPlanarFaces(item.get_Geometry(new Options { ComputeReferences = true, View = view })).ToList();
            double offset = DimensionLineOffsetOnPaper * view.Scale;

            // A horizontal dimension line is offset up or down, a vertical one left or right.
            MeasurementBase horizontal = CreateMeasurement(faces, box, view.RightDirection, view.UpDirection,
                rule.HorizontalDimensionSide == VerticalDirection.Top, offset, rule.OnlyMeasureTwoReferencesClosestToStartEnd);
            MeasurementBase vertical = CreateMeasurement(faces, box, view.UpDirection, view.RightDirection,
                rule.VerticalDimensionSide == HorizontalDirection.Right, offset, rule.OnlyMeasureTwoReferencesClosestToStartEnd);

            if (horizontal != null)
            {
                horizontal.MeasurementCategoryType = MeasurementCategory.Horizontal;
                measurements.Add(horizontal);
            }

            if (vertical != null)
            {
                vertical.MeasurementCategoryType = MeasurementCategory.Vertical;
                measurements.Add(vertical);
            }

            return measurements;
        }

        /// <summary>
        /// The faces square to the direction, one per position along it, in order; with onlyStartEnd
        /// only the first and the last. The line spans them, beside the box on the positive or negative
        /// side across.
        /// </summary>
        private static MeasurementBase CreateMeasurement(IList<PlanarFace> faces, BoundingBoxXYZ box, XYZ direction, XYZ across,
            bool onPositiveSide, double offset, bool onlyStartEnd)
        {
            List<PlanarFace> square = faces
                .Where(f => Math.Abs(Math.Abs(f.FaceNormal.DotProduct(direction)) - 1) < 1e-6)
                .GroupBy(f => Math.Round(f.Origin.DotProduct(direction), 6))
                .OrderBy(g => g.Key)
                .Select(g => g.First())
                .ToList();
            if (square.Count < 2)
            {
                return null;
            }

            if (onlyStartEnd)
            {
                square = new List<PlanarFace> { square.First(), square.Last() };
            }

            var measurement = new MeasurementBase { Direction = direction };
            foreach (PlanarFace face in square)
            {
                measurement.References.Append(face.Reference);
            }

            double start = square.First().Origin.DotProduct(direction);
            double end = square.Last().Origin.DotProduct(direction);
            XYZ center = (box.Min + box.Max) / 2;
            XYZ lineStart = center + direction * (start - center.DotProduct(direction));
            measurement.MeasureLine = Line.CreateBound(lineStart, lineStart + direction * (end - start));

            List<double> acrossCorners = TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.CropBoxes.Corners(box).Select(c => c.DotProduct(across)).ToList();
            double acrossMin = acrossCorners.Min();
            double acrossMax = acrossCorners.Max();
            double side = onPositiveSide ? acrossMax + offset : acrossMin - offset;
            measurement.MoveTo(lineStart + across * (side - lineStart.DotProduct(across)));
            return measurement;
        }

        private static IEnumerable<PlanarFace> GetPlanarFaces(GeometryElement geometry)
        {
            if (geometry == null)
            {
                yield break;
            }

            foreach (GeometryObject obj in geometry)
            {
                if (obj is Solid solid)
                {
                    foreach (Face face in solid.Faces)
                    {
                        if (face is PlanarFace planar)
                        {
                            yield return planar;
                        }
                    }
                }
                else if (obj is GeometryInstance instance)
                {
                    foreach (PlanarFace planar in GetPlanarFaces(instance.GetInstanceGeometry()))
                    {
                        yield return planar;
                    }
                }
            }
        }
    }
}
