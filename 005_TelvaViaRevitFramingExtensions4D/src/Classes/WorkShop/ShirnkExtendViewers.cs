using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The assembly views' crop boxes take in the dimensions placed in them.</summary>
    public static class ShirnkExtendViewers
    {
        public static void ExtendCropViews(Document doc, List<View> views, AssemblyViewConfig config)
        {
            foreach (var view in views.Where(v => !(v is ViewSheet)))
                CropBoxes.Grow(view, CropBoxes.DimensionPoints(doc, view));
        }
    }
}
