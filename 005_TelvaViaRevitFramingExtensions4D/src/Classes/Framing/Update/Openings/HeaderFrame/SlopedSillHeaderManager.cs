/*
 * Swaps an opening's sill and header types to fixed values during an update, then restores the
 * types captured at construction. The constructor snapshots both types. PreUpdate overwrites them
 * on the shared FrameOpening, and PostUpdate writes the snapshot back, each side only when its
 * frame-exists flag is true. PreUpdate must run before PostUpdate on the same instance.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.Opening;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Framing.Update.Openings.HeaderFrame
{
    public class SlopedSillHeaderManager
    {
        private readonly bool _sillFrameExists;
        private readonly FrameOpening _frameOpening;
        private OpeningHeaderType _openingHeaderType;
        private OpeningSillType _openingSillType;
        private readonly bool _headerFrameExists;

        public SlopedSillHeaderManager(bool sillFrameExists, bool headerFrameExists, FrameOpening fOpening)
        {
            _sillFrameExists = sillFrameExists;
            _headerFrameExists = headerFrameExists;
            _frameOpening = fOpening;
            // Captured before PreUpdate overwrites them, so PostUpdate can restore the original
            // types.
            _openingHeaderType = _frameOpening.OpeningHeader.HeaderType;
            _openingSillType = _frameOpening.OpeningSill.SillType;
        }

        /// <summary>
        /// Setting this changes the header type that PostUpdate writes back, so a caller can alter
        /// the final type during the update.
        /// </summary>
        public OpeningHeaderType HeaderType
        {
            get => _openingHeaderType;
            set => _openingHeaderType = value;
        }

        public OpeningSillType SillType
        {
            get => _openingSillType;
            set => _openingSillType = value;
        }

        public void PreUpdate()
        {
            if (IsSillChagesAllowed())
            {
                _frameOpening.OpeningSill.SillType = OpeningSillType.S0Y0X;
            }

            if (IsHeaderChagesAllowed())
            {
                _frameOpening.OpeningHeader.HeaderType = OpeningHeaderType.L0Y0X0Y1Z;
            }
        }

        public void PostUpdate()
        {
            if (IsSillChagesAllowed())
            {
                _frameOpening.OpeningSill.SillType = _openingSillType;
            }

            if (IsHeaderChagesAllowed())
            {
                _frameOpening.OpeningHeader.HeaderType = _openingHeaderType;
            }
        }

        /// <summary>
        /// Fixed at construction, so PreUpdate and PostUpdate always agree on whether the sill is
        /// touched.
        /// </summary>
        public bool IsSillChagesAllowed()
        {
            return _sillFrameExists;
        }

        public bool IsHeaderChagesAllowed()
        {
            return _headerFrameExists;
        }
    }
}
