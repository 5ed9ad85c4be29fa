/*
 * Places two spot elevations, at the member's top and bottom, in every front elevation of the
 * given views. It does nothing when the member is null or has no bounding box.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Spot elevations of the members' tops and bottoms in the assembly's front views.</summary>
    public class SpotElevationManager
    {
        private readonly List<View> _views;
        private readonly Element _member;

        public SpotElevationManager(List<View> views, Element member)
        {
            _views = views;
            _member = member;
        }

        public void Place()
        {
            var box = _member?.get_BoundingBox(null);
            if (box == null)
                return;
            var doc = _member.Document;
            foreach (var view in new AssemblyInstanceViews(_views).ElevationFront)
            {
                // The plan centre of the member's model bounding box at its highest Z; the bottom
                // point shares X and Y at the lowest Z.
                XYZ top = new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, box.Max.Z);
                XYZ bottom = new XYZ(top.X, top.Y, box.Min.Z);
                foreach (var p in new[] { top, bottom })
                    doc.Create.NewSpotElevation(view, new Reference(_member), p, p, p, p, false);
            }
        }
    }
}
