// Stand-in for the Revit API (Autodesk.Revit.DB.Dimension): a linear dimension in a view. It measures the
// distances between its references (faces, edges, curve ends or elements) along its dimension line; the
// references are kept in their order along that line, so segment i lies between references i and i+1.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Dimension : Element
    {
        public Dimension() { Category = Category.Of(BuiltInCategory.OST_Dimensions); }

        public View View => Document?.GetElement(OwnerViewId) as View;
        /// <summary>The dimension line, unbound, through the middle of the measured span.</summary>
        public Curve Curve { get; private set; }
        public ReferenceArray References { get; private set; } = new ReferenceArray();
        /// <summary>The segments; empty (NumberOfSegments 0) when the dimension measures two references only.</summary>
        public DimensionSegmentArray Segments { get; } = new DimensionSegmentArray();
        public int NumberOfSegments => Segments.Size;
        /// <summary>The measured length of a single-segment dimension; null when it has several segments.</summary>
        public double? Value { get; private set; }
        public XYZ Origin { get; private set; }
        public XYZ TextPosition { get; set; }
        public DimensionType DimensionType
        {
            get => Document?.GetElement(TypeId) as DimensionType;
        }

        /// <summary>Stand-in: measures the references along the line, as Revit does when it creates the dimension.</summary>
        internal void Measure(Document document, Line line, ReferenceArray references)
        {
            var direction = line.Direction.Normalize();
            var measured = references.Select((r, i) => (r, i, t: Position(document, r, direction) - line.Origin.DotProduct(direction)))
                .OrderBy(x => x.t).ThenBy(x => x.i).ToList();
            XYZ At(double t) => line.Origin + direction * t;
            References = new ReferenceArray(measured.Select(x => x.r));
            Segments.Clear();
            if (measured.Count > 2)
                for (int i = 0; i + 1 < measured.Count; i++)
                    Segments.Add(new DimensionSegment(measured[i + 1].t - measured[i].t, At((measured[i].t + measured[i + 1].t) / 2)));
            Value = measured.Count > 2 ? (double?)null : measured[1].t - measured[0].t;
            Origin = At((measured[0].t + measured[measured.Count - 1].t) / 2);
            TextPosition = Origin;
            Curve = Line.CreateUnbound(Origin, direction);
        }

        /// <summary>Stand-in: where a reference lies along the direction; a face or straight edge that is not
        /// square to the direction can't be measured along it.</summary>
        private static double Position(Document document, Reference reference, XYZ direction)
        {
            if (reference == null) throw new Autodesk.Revit.Exceptions.ArgumentException("A dimension reference is null.");
            XYZ point;
            switch (reference.Target)
            {
                case PlanarFace face:
                    if (Math.Abs(Math.Abs(face.FaceNormal.DotProduct(direction)) - 1) > 1e-6) throw NotSquare();
                    point = face.Origin;
                    break;
                case Edge edge:
                    if (edge.AsCurve() is Line edgeLine && Math.Abs(edgeLine.Direction.DotProduct(direction)) > 1e-6) throw NotSquare();
                    point = edge.Evaluate(0.5);
                    break;
                case Curve curve:
                    point = reference.EndIndex >= 0 ? curve.GetEndPoint(reference.EndIndex) : curve.IsBound ? curve.Evaluate(0.5, true) : curve.Evaluate(0, false);
                    break;
                default:
                    point = reference.GlobalPoint ?? PointOf(document?.GetElement(reference.ElementId));
                    break;
            }
            if (point == null) throw new Autodesk.Revit.Exceptions.ArgumentException("A dimension reference is not a geometric reference.");
            return point.DotProduct(direction);
        }

        private static Exception NotSquare() =>
            new Autodesk.Revit.Exceptions.ArgumentException("One or more dimension references are not square to the dimension line.");

        private static XYZ PointOf(Element element)
        {
            if (element?.Location is LocationPoint lp) return lp.Point;
            if (element?.Location is LocationCurve lc) return lc.Curve.Evaluate(0.5, true);
            var box = element?.BoundingBox;
            return box == null ? null : (box.Min + box.Max) / 2;
        }

        internal void MoveBy(XYZ translation)
        {
            if (Curve == null) return;
            Curve = Line.CreateUnbound(Origin + translation, ((Line)Curve).Direction);
            Origin = Origin + translation;
            TextPosition = TextPosition + translation;
        }
    }
}
