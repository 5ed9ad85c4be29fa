using Autodesk.Revit.DB;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>Which side of a dimension line the note describing it goes to.</summary>
    public interface ITextNotePossitionStrategy
    {
        PositionType GetPosition(Dimension dimension);
    }
}
