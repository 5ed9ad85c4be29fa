/*
 * Picks the note placement strategy from the settings: the outside-of-element one for that mode,
 * the counterclockwise one otherwise. Both get the same view and plane sets.
 */
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>Picks the note strategy the settings' placement mode asks for.</summary>
    public class TexNotePositionStrategyPicker
    {
        private readonly View _view;
        private readonly SmartAssembliesSettingsVM _settings;
        private readonly FourBoundingPlanes _elementPlanes;
        private readonly FourBoundingPlanes _lastDimensionsPlanes;

        public TexNotePositionStrategyPicker(View view, SmartAssembliesSettingsVM settings, FourBoundingPlanes elementPlanes, FourBoundingPlanes lastDimensionsPlanes)
        {
            _view = view;
            _settings = settings;
            _elementPlanes = elementPlanes;
            _lastDimensionsPlanes = lastDimensionsPlanes;
        }

        public ITextNotePossitionStrategy GetStrategy()
        {
            // The mode is read each time GetStrategy is called, not when the picker is made, so
            // later changes to the settings take effect.
            if (_settings.DimesnionPrioritys.NotePositioningSettings.TextNotePositionSetings.TextNotePlacementMode == TextNotePlacementMode.OutsideOfElement)
                return new OutsideOfElementStrategy(_view, _elementPlanes, _lastDimensionsPlanes);
            // Any other placement mode falls to the counterclockwise strategy.
            return new CounterclockwiseStrategy(_view, _elementPlanes, _lastDimensionsPlanes);
        }
    }
}
