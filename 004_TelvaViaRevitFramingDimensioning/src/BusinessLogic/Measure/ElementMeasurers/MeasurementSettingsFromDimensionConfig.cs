using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    /// <summary>
    /// The rule of the smart dimensions configuration an element is measured by, and which a
    /// dimension made by it keeps: the rule's category and group, its split settings and whether the
    /// dimension only measures (is read by measure, not placed in the assembly's rows).
    /// </summary>
    public class MeasurementSettingsFromDimensionConfig
    {
        public ElementMeasureRule Rule { get; set; } = new ElementMeasureRule();
        public string RuleCategory { get; set; } = "";
        public string RuleGroupId { get; set; } = "";
        public SplitOnEqualitySettings SplitSettings { get; set; } = new SplitOnEqualitySettings();

        /// <summary>The rule's dimensions are taken by measure only.</summary>
        public bool ByMeasure { get; set; }

        /// <summary>
        /// A dimension made by a by-measure rule, in the view it stands in, counts as a measure.
        /// </summary>
        public bool IsDimensionByMeasure(Dimension dimension, View view)
        {
            return ByMeasure && dimension != null && view != null && dimension.OwnerViewId?.IntegerValue == view.Id.IntegerValue;
        }

        /// <summary>The note the rule writes beside its dimensions: formula, text and note type.</summary>
        public TextNoteData TextNoteData { get; set; } = new TextNoteData();
    }
}
