namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// What a dimension line measures (openings, rebars, totals, ...).
    /// </summary>
    public enum DimensioningType
    {
        CUSTOM,
        TotalHeight,
        TotalWidth,
        Openings,
        ClosedLoopHole,
        DoublePositionJoined,
        GravityPoint,
        Grid,
        HostedDetailsSteel,
        HostedMassesConrete,
        Rebar,
        SmartDimensions,
    }
}
