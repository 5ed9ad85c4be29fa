namespace TelvaVia.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>The role of a framing member in a frame (plates, studs, opening members, noggings).</summary>
    public enum StudType
    {
        INVALID,
        TopStud,
        BottomStud,
        VerticalStud,
        NoggingStud,
        HeaderStud,
        TopSupportHeaderStud,
        KingStud,
        SillStud,
        TrimmerStud,
        TopTrimmerStud,
        BottomTrimmerStud,
        BottomCripleStud,
        TopCrippleStud,
        /// <summary>Middle studs at 16 inch centres.</summary>
        OC16
    }
}
