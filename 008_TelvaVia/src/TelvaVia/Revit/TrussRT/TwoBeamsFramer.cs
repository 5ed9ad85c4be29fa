using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingExtensions;

namespace TelvaVia.Revit.TrussRT
{
    /// <summary>
    /// Frames a top and a bottom beam into a truss: a top chord, a bottom chord and the web posts between
    /// them. Placed by beam, the chords are copies of the beams; placed by curve, new members on their curves.
    /// </summary>
    public class TwoBeamsFramer
    {
        /// <summary>Greatest distance between two web posts, in feet.</summary>
        public const double WEB_SPACING = 2.0;

        private readonly UIApplication uiApp;
        private readonly BeamPlacementBy placement;

        public TwoBeamsFramer(UIApplication uiApp, BeamPlacementBy placement)
        {
            this.uiApp = uiApp;
            this.placement = placement;
        }

        /// <summary>The beams drawn by pick line so far: the first is the top beam, the second the bottom one.</summary>
        public List<Element> SelectedBeamsFromPickLine { get; } = new List<Element>();

        /// <summary>
        /// Creates the truss members of the two beams (in a transaction of its own unless one is open) and
        /// returns them; the beams themselves are left to the caller.
        /// </summary>
        public List<FamilyInstance> FrameTwoBeamsCreate(FamilyInstance top, FamilyInstance bottom)
        {
            var doc = top.Document;
            var topCurve = (top.Location as LocationCurve)?.Curve;
            var bottomCurve = (bottom.Location as LocationCurve)?.Curve;
            if (topCurve == null || bottomCurve == null)
                throw new ArgumentException("Both beams must be placed along a curve.");
            var created = new List<FamilyInstance>();
            Action work = () =>
            {
                created.Add(Chord(top, topCurve));
                created.Add(Chord(bottom, bottomCurve));
                int bays = Math.Max(1, (int)Math.Ceiling(bottomCurve.Length / WEB_SPACING - 1e-9));
                for (int i = 0; i <= bays; i++)
                {
                    XYZ foot = bottomCurve.Evaluate((double)i / bays, true);
                    XYZ head = PointAbove(topCurve, foot);
                    if (head != null && head.DistanceTo(foot) > 1e-6)
                        created.Add(FramingUtils.NewFramingMember(doc, Line.CreateBound(foot, head), bottom.Symbol, doc.GetElement(bottom.LevelId) as Level));
                }
            };
            if (doc.IsModifiable)
            {
                work();
            }
            else
            {
                using (var t = new Transaction(doc, "Frame two beams"))
                {
                    t.Start();
                    work();
                    t.Commit();
                }
            }
            return created;
        }

        /// <summary>
        /// The point of the top curve above the foot in plan, where a vertical post from the foot meets it;
        /// null where the top line ends before the foot. A top curve that is no line is met at its nearest point.
        /// </summary>
        private static XYZ PointAbove(Curve top, XYZ foot)
        {
            XYZ a = top.GetEndPoint(0), d = top.GetEndPoint(1) - a;
            double plan = d.X * d.X + d.Y * d.Y;
            if (!(top is Line) || plan < 1e-12)
                return top.Project(foot)?.XYZPoint;
            double t = ((foot.X - a.X) * d.X + (foot.Y - a.Y) * d.Y) / plan;
            return t < -1e-9 || t > 1 + 1e-9 ? null : a + d * Math.Max(0, Math.Min(1, t));
        }

        private FamilyInstance Chord(FamilyInstance beam, Curve curve)
        {
            var doc = beam.Document;
            if (placement == BeamPlacementBy.Beam)
            {
                foreach (var id in ElementTransformUtils.CopyElement(doc, beam.Id, XYZ.Zero))
                    return (FamilyInstance)doc.GetElement(id);
            }
            return FramingUtils.NewFramingMember(doc, curve, beam.Symbol, doc.GetElement(beam.LevelId) as Level);
        }
    }
}
