// Stand-in for the Revit API (Autodesk.Revit.DB.ElementTransformUtils.CopyElements between documents and
// Application.OpenDocumentFile): elements are copied member-wise into the other model under new ids. The
// stand-in reads no .rvt file: a model file opens as an empty model titled after the file.
using System.Collections.Generic;
using System.IO;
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
                return destinationDocument.AddElement(copy).Id;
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
            return new Document { Title = Path.GetFileNameWithoutExtension(modelPath), PathName = modelPath };
        }
    }
}
