namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    /// <summary>
    /// Sill layouts: S, then the offsets of the sill's pieces along Y and X. S0Y0X is the plain
    /// sill, the one a sloped opening is framed with.
    /// </summary>
    public enum OpeningSillType
    {
        S0Y0X,
        S1Y0X
    }
}
