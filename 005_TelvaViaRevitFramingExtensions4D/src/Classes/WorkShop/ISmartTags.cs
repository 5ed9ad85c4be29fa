using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>Tags the views of a workshop drawing by the tagging configurations its views name.</summary>
    public interface ISmartTags
    {
        void AddSmartTagsFromViewConfig(List<View> allViewsOfHost, IViewConfig viewConfig, Transaction tr, Document doc,
            UIApplication uiApp = null, List<Element> elsToTag = null, List<Element> elsForParts = null);
    }
}
