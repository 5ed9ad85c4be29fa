/*
 * Flags for the main element's views, with VisibilityD as a summary of them. SettingsChangeed
 * recomputes VisibilityD from Front, Side and Back after any other property changes.
 */
using System.ComponentModel;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>Which views of the main element are dimensioned; VisibilityD is on while any is.</summary>
    public class MainElementVisibility : NotifyingSettings
    {
        private bool _front = true;
        private bool _side = true;
        private bool _back;
        /// <summary>
        /// Starts true because Front and Side start on.
        /// </summary>
        private bool _visibilityD = true;

        public bool Front { get => _front; set => Set(ref _front, value); }
        public bool Side { get => _side; set => Set(ref _side, value); }
        public bool Back { get => _back; set => Set(ref _back, value); }
        public bool VisibilityD { get => _visibilityD; set => Set(ref _visibilityD, value); }

        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            // Skipping VisibilityD keeps the handler from reacting to its own update; with Back
            // off, switching Front and Side off sets it false.
            if (e?.PropertyName != nameof(VisibilityD))
                VisibilityD = Front || Side || Back;
        }
    }
}
