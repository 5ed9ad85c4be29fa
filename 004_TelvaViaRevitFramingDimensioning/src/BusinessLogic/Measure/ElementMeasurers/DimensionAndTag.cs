/*
 * Holds a Revit Dimension and an IndependentTag together; the constructor sets both, and either
 * can be replaced later through its public setter.
 */
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    public class DimensionAndTag
    {
        public Dimension Dimension { get; set; }
        public IndependentTag Tag { get; set; }

        public DimensionAndTag(Dimension dimension, IndependentTag tag)
        {
            this.Dimension = dimension;
            this.Tag = tag;
        }
    }
}
