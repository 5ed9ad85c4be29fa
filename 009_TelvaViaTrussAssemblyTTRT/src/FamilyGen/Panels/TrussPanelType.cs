namespace TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Panels
{
    /// <summary>
    /// The web pattern of one truss panel; its localized name is "globalCaption" followed by the
    /// member name (TrussPanelTypeUtilities.GetName).
    /// </summary>
    public enum TrussPanelType
    {
    }
}
