using System;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// Kind of a cut in an element: a cut from a side, an opening through it, a hole (closed loop
    /// inside a face).
    /// </summary>
    [Flags]
    public enum TypeOfCut
    {
        INVALID = 0,
        Cut = 1,
        Opening = 2,
        Hole = 4,
    }
}
