using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TelvaVia.Revit.FramingExtensions
{
    public static class FramingUtils
    {
        /// <summary>
        /// Places a structural framing member of the type along the curve, on the level.
        /// </summary>
        public static FamilyInstance NewFramingMember(Document doc, Curve curve, FamilySymbol symbol, Level level)
        {
            if (!symbol.IsActive)
                symbol.Activate();
            return doc.Create.NewFamilyInstance(curve, symbol, level, StructuralType.Beam);
        }
    }
}
