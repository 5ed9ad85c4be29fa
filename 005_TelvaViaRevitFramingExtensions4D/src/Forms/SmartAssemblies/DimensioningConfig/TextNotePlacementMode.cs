namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    public enum TextNotePlacementMode
    {
        /// <summary>As the assembly's own rows place theirs (counterclockwise of the dimension).</summary>
        DefaultSmartAssemblies,
        /// <summary>On the side of the dimension away from the element.</summary>
        OutsideOfElement
    }
}
