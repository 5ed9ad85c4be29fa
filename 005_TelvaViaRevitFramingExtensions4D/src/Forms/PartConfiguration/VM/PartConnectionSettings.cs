/*
 * Holds the connection settings for one part and decides whether a split position is already
 * fixed. A split counts as predefined through either a nonzero stud number or a positive offset
 * from the end. The stud number wins: while it is set, the offset is neither counted nor reported
 * as enabled.
 */
using System.Xml.Serialization;
using Tallenex.Mui;
using TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using TelvaVia.Utilities;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    public class PartConnectionSettings : UiGroupCaption
    {
        [XmlIgnore] public string DisplayName { get; set; } = "";

        public PartConnectionSettings()

        {
        }

        public double PartExtension { get; set; }
        int _splitAtStudPossition;

        public int SplitAtStudPossition
        {
            get => _splitAtStudPossition;
            // Raises the change for the derived enabled flag, not for this property, so bindings
            // re-read the flag after the stud number changes.
            set
            {
                _splitAtStudPossition = value;
                OnPropertyChanged(nameof(IsSplitWithOffsetFromEndEnabled));
            }
        }

        public double Gap { get; set; }
        public bool BuildInPlace { get; set; }
        public bool ConnectToLinkedWall { get; set; }
        public bool Excluded { get; set; }

        public double SplitWithOffsetFromEnd { get; set; }

        public bool IsSplitWithOffsetFromEndEnabled => !HasPreDefinedSplitPositionByStudNumber();

        public bool HasPreDefinedSplitPositionByStudNumberOrOffset()
        {
            return HasPreDefinedSplitPositionByStudNumber() ||
                   HasPreDefinedSplitPositionWithOffsetFromEnd();
        }

        public bool HasPreDefinedSplitPositionByStudNumber()
        {
            return SplitAtStudPossition != 0;
        }

        public bool HasPreDefinedSplitPositionWithOffsetFromEnd()
        {
            // Example: stud 3 with offset 200 gives false because the stud number wins. Stud 0
            // with offset 200 gives true. Stud 0 with offset 0 or a negative offset gives false.
            return !HasPreDefinedSplitPositionByStudNumber() &&
                   DoubleUtilities.IsMoreAndNotEqual(SplitWithOffsetFromEnd, 0);

        }
    }
}
