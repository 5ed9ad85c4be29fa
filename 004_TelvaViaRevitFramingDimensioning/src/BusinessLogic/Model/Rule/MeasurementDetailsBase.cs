/*
 * Holds one rule's measurement settings: whether to measure, which side dimensions go on,
 * dimension and tag display types, and note text. The constructor fills in defaults so the
 * object-valued settings start as fresh instances rather than null.
 */
using TelvaVia.Common.Model;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class MeasurementDetailsBase
    {
        /// <summary>
        /// Not set in Initialize, so it and the other two flags start false.
        /// </summary>
        public bool Measure { get; set; }
        public MeasureSide MeasurementsSide { get; set; }
        public VerticalDirection HorizontalDimensionSide { get; set; }
        public HorizontalDirection VerticalDimensionSide { get; set; }
        public DisplayModel DimensionType { get; set; }
        public TextNoteText TextNoteText { get; set; }
        public DisplayModel TagType { get; set; }
        public bool OnlyMeasureTwoReferencesClosestToStartEnd { get; set; }
        public bool DontAddReferencesFromTotalMeasurements { get; set; }

        public MeasurementDetailsBase()
        {
            Initialize();
        }

        private void Initialize()
        {
            DimensionType = new DisplayModel();
            TagType = new DisplayModel();
            MeasurementsSide = MeasureSide.Left;
            // A horizontal dimension line is placed above or below its elements, hence a vertical
            // direction; vertical dimensions below use a horizontal one.
            HorizontalDimensionSide = VerticalDirection.Bottom;
            VerticalDimensionSide = HorizontalDirection.Left;
            TextNoteText = new TextNoteText();
        }
    }
}
