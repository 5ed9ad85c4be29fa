using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.GeometryParsing
{
    /// <summary>
    /// Base of the parsers that read an element's bounding planes and cuts.
    /// </summary>
    public abstract class CutParserBase
    {
        /// <summary>A standard cut at least this deep (feet) is dimensioned as an opening.</summary>
        public double IsOpeningifBiggerThan { get; set; }

        protected void SetSettings(SmartAssembliesSettingsVM settings)
        {
            if (settings != null)
                IsOpeningifBiggerThan = settings.CutIsOpeningIfBiggerThen;
        }
    }
}
