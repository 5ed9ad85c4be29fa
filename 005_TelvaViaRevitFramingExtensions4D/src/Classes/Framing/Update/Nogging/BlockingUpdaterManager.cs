/*
 * Defines a class whose only member is a parameterless constructor, so instances hold no state.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using ElementId = Autodesk.Revit.DB.ElementId;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Nogging
{
    public class BlockingUpdaterManager
    {
        /// <summary>
        /// The constructor body is empty, so creating an instance has no side effects.
        /// </summary>
        public BlockingUpdaterManager()
        {

        }
    }
}
