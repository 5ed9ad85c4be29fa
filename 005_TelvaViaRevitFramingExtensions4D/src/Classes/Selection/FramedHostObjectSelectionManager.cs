using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Lets the user pick openings of framed hosts.
    /// </summary>
    public static class FramedHostObjectSelectionManager
    {
        /// <summary>
        /// Takes the one selected opening element, or asks for one, of the allowed kinds (windows,
        /// doors, generic-model openings). openingId is its UniqueId and frameOwner the frames of
        /// its host (null when the host holds none).
        /// </summary>
        public static Element GetSingleOpeningAndFrame(UIDocument uiDoc, out string openingId, out FramedHostObject frameOwner,
            bool allowWindows, bool allowDoors, bool allowGenericOpenings)
        {
            Document doc = uiDoc.Document;
            var filter = new OpeningSelectionFilter(allowWindows, allowDoors, allowGenericOpenings);
            List<Element> selected = uiDoc.Selection.GetElementIds().Select(doc.GetElement).Where(filter.AllowElement).ToList();
            Element opening = selected.Count == 1
                ? selected[0]
                : doc.GetElement(uiDoc.Selection.PickObject(ObjectType.Element, filter, "Pick an opening"));
            openingId = opening.UniqueId;
            Element host = (opening as FamilyInstance)?.Host;
            frameOwner = host == null ? null : FramedHostObject.Read(host);
            return opening;
        }

        private class OpeningSelectionFilter : ISelectionFilter
        {
            private readonly List<BuiltInCategory> _categories = new List<BuiltInCategory>();

            public OpeningSelectionFilter(bool windows, bool doors, bool genericOpenings)
            {
                if (windows) _categories.Add(BuiltInCategory.OST_Windows);
                if (doors) _categories.Add(BuiltInCategory.OST_Doors);
                if (genericOpenings) _categories.Add(BuiltInCategory.OST_GenericModel);
            }

            public bool AllowElement(Element elem)
            {
                return elem is FamilyInstance fi && fi.Host != null && fi.Category != null
                    && _categories.Contains((BuiltInCategory)fi.Category.Id.IntegerValue);
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }
    }
}
