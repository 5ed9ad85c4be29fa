using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning
{
    /// <summary>
    /// Holds the document the framing dimensioning works on.
    /// </summary>
    public class DocumentContainer
    {
        public UIDocument UiDoc { get; }
        public Document Doc => UiDoc.Document;

        public DocumentContainer(UIDocument uiDoc)
        {
            UiDoc = uiDoc;
        }
    }
}
