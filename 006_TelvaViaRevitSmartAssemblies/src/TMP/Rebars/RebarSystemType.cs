namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars
{
    /// <summary>A rebar of its own, or a bar of area or path reinforcement.</summary>
    public enum RebarSystemType
    {
        Rebar,
        RebarInSystemArea,
        RebarInSystemPath,
    }
}
