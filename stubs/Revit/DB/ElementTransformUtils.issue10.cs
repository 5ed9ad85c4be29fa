// Stand-in for the Revit API (Autodesk.Revit.DB.ElementTransformUtils.CopyElements between documents and
// Application.OpenDocumentFile): elements are copied member-wise into the other model under new ids. A model
// file is read in the host example's model format (ModelReader).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB
{
    public class CopyPasteOptions
    {
    }

    public static partial class ElementTransformUtils
    {
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            return elementsToCopy.Select(id =>
            {
                Element copy = sourceDocument.GetElement(id).CloneForCopy();
                copy.Id = ElementId.InvalidElementId;
                copy.UniqueId = "";
                return destinationDocument.AddNew(copy).Id;
            }).ToList();
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Document OpenDocumentFile(string modelPath)
        {
            var document = ModelReader.Load(modelPath, out _);
            document.Application = this;
            return document;
        }
    }
}
