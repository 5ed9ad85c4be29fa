namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// A standard cut is square to the element's sides; any other is non-standard.
    /// </summary>
    public enum CutSubType
    {
        Standart,
        NonStantart,
    }
}
