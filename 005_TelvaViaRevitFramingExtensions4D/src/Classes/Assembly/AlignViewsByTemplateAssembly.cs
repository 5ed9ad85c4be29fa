using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.Geometry;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Assembly
{
    /// <summary>
    /// Turns an assembly's front, back and top views to the assembly's frame, as the views of the
    /// template assembly stand to theirs; the crop boxes keep their extents.
    /// </summary>
    public class AlignViewsByTemplateAssembly
    {
        public void Align(List<View> views, DefaultWorkShopmanager config, AssemblyInstance assembly)
        {
            if (assembly == null || views == null)
                return;
            var t = assembly.GetTransform();
            var sorted = new AssemblyInstanceViews(views);
            Align(sorted.ElevationFront, TransformUtils.FromGizmoToFrontView(t));
            Align(sorted.ElevationBack, TransformUtils.FromGizmoToBackView(t));
            Align(sorted.ElevationTop, TransformUtils.FromGizmoToTopView(t));
        }

        private static void Align(List<ViewSection> views, Transform frame)
        {
            foreach (var view in views)
            {
                var box = view.CropBox;
                if (box == null || TransformUtils.IsTwoTransformsEqual(box.Transform, frame))
                    continue;
                box.Transform = frame;
                view.CropBox = box;
            }
        }
    }
}
