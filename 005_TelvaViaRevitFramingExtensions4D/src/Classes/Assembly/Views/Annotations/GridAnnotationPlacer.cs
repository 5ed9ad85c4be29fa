using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Views.Annotations
{
    /// <summary>
    /// Marks the positions of the host's framing members in the assembly's drawing views: one grid
    /// note per member, named after the member's Mark (or its id), at the member's location.
    /// </summary>
    public class GridAnnotationPlacer
    {
        /// <summary>The notes placed, per view.</summary>
        public Dictionary<ElementId, List<TextNote>> Placed { get; } = new Dictionary<ElementId, List<TextNote>>();

        public void PlaceGridAnnotations(FramingHost host, List<View> views, AssemblyViewConfig config)
        {
            List<Element> members = host.GetMembers().Where(m => m.Location != null).ToList();
            foreach (View view in views.Where(v => !(v is ViewSheet) && !v.IsTemplate))
            {
                var notes = new List<TextNote>();
                foreach (Element member in members)
                {
                    XYZ point = member.Location is LocationPoint lp ? lp.Point : ((LocationCurve)member.Location).Curve.Evaluate(0.5, true);
                    string mark = member.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString();
                    notes.Add(TextNote.Create(host.Host.Document, view.Id, point, string.IsNullOrWhiteSpace(mark) ? member.Id.ToString() : mark, ElementId.InvalidElementId));
                }
                Placed[view.Id] = notes;
            }
        }

        /// <summary>
        /// Once the views have their final extents: drops the notes deleted meanwhile and brings
        /// each note left outside its view's crop box back onto the box's edge.
        /// </summary>
        public void UpdateGridAnnotationLength(Document doc)
        {
            foreach (var placed in Placed)
            {
                placed.Value.RemoveAll(n => doc.GetElement(n.Id) == null);
                var box = (doc.GetElement(placed.Key) as View)?.CropBox;
                if (box == null)
                    continue;
                var t = box.Transform ?? Transform.Identity;
                foreach (TextNote note in placed.Value)
                {
                    XYZ local = t.Inverse.OfPoint(note.Coord);
                    XYZ clamped = new XYZ(System.Math.Min(System.Math.Max(local.X, box.Min.X), box.Max.X),
                        System.Math.Min(System.Math.Max(local.Y, box.Min.Y), box.Max.Y), local.Z);
                    if (!clamped.IsAlmostEqualTo(local))
                        note.Coord = t.OfPoint(clamped);
                }
            }
        }
    }
}
