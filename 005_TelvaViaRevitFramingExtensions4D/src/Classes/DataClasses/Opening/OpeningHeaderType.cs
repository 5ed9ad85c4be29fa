namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening
{
    /// <summary>
    /// Header layouts: L, then the offsets of the header's pieces along Y, X, Y and Z.
    /// L0Y0X0Y1Z is the plain header, the one a sloped opening is framed with.
    /// </summary>
    public enum OpeningHeaderType
    {
        L0Y0X0Y1Z,
        L1Y0X0Y1Z
    }
}
