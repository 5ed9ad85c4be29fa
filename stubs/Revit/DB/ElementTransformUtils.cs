// Stand-in for the Revit API (Autodesk.Revit.DB.ElementTransformUtils): copying and moving elements by a
// translation; a copy takes its nested family instances along, and the bounding box moves with the element.
// A type copied from another document brings its family along, or takes the target's family of that name.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementId, XYZ translation)
        {
            var source = document.GetElement(elementId);
            var copy = document.CopyElementObject(source);
            Shift(copy, translation);
            if (source is FamilyInstance fi)
                foreach (var sub in fi.GetSubComponentIds().Select(document.GetElement).ToList())
                    ((FamilyInstance)CopyElement(document, sub.Id, translation).Select(document.GetElement).First()).SuperComponentId = copy.Id;
            return new List<ElementId> { copy.Id };
        }

        public static void MoveElement(Document document, ElementId elementId, XYZ translation)
        {
            var e = document.GetElement(elementId);
            document.CheckModifiable(elementId);
            Shift(e, translation);
            if (e is FamilyInstance fi)
                foreach (var sub in fi.GetSubComponentIds()) Shift(document.GetElement(sub), translation);
        }

        public static void MoveElements(Document document, ICollection<ElementId> elementIds, XYZ translation)
        {
            foreach (var id in elementIds) MoveElement(document, id, translation);
        }

        private static void Shift(Element e, XYZ translation)
        {
            e.Document.MarkModified(e.Id);
            e.Location?.Move(translation);
            (e as Dimension)?.MoveBy(translation);
            if (e.BoundingBox != null) e.BoundingBox = new BoundingBoxXYZ { Min = e.BoundingBox.Min + translation, Max = e.BoundingBox.Max + translation };
        }

        /// <summary>
        /// The stub ignores the transform and the options, so copies keep their source location,
        /// whereas Revit applies the transform to the copied elements.
        /// </summary>
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            return elementsToCopy.Select(id =>
            {
                Element copy = sourceDocument.GetElement(id).CloneForCopy();
                copy.Id = ElementId.InvalidElementId;
                copy.UniqueId = "";
                if (copy is FamilySymbol symbol && symbol.Family != null && symbol.Family.Document != destinationDocument)
                    symbol.Family = destinationDocument.Elements.OfType<Family>().FirstOrDefault(f => f.Name == symbol.Family.Name)
                        ?? (Family)destinationDocument.CopyElementObject(symbol.Family);
                return destinationDocument.AddNew(copy).Id;
            }).ToList();
        }
    }
}
