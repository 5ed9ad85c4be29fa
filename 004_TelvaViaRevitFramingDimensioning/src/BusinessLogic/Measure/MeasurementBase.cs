/*
 * Holds the data for one dimension: the line it runs along, the references it measures between, a
 * keyed store of extra references and a direction. Constructing it fills both collections and sets
 * the direction to zero, so references can be added at once.
 */
using Autodesk.Revit.DB;
using TelvaVia.Geometry.Extensions;
using System.Collections.Generic;
using TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure.Enums;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Measure
{
    public class MeasurementBase
    {
        public XYZ RealMeasurementDirectionInSlopedStrFraming { get; set; }
        public XYZ PerpendicularToRealMeasurementDirectionInSlopedStrFraming { get; set; }
        public bool FlipDimension { get; set; } = false;
        public virtual Line MeasureLine { get; set; }
        public virtual ReferenceArray References { get; set; }
        public virtual Dictionary<string, Reference> DuplicateReferences { get; set; }
        public virtual XYZ Direction { get; set; }
        public MeasurementCategory MeasurementCategoryType { get; set; }

        public string Tag { get; set; }

        public MeasurementBase()
        {
            Initialize();
        }

        private void Initialize()
        {
            References = new ReferenceArray();
            DuplicateReferences = new Dictionary<string, Reference>();
            // Zero length until a caller assigns a real direction.
            Direction = XYZ.Zero;
        }

        /// <summary>
        /// MeasureLine is never assigned by the constructor, so set it before calling this.
        /// </summary>
        public virtual void MoveTo(XYZ point)
        {
            MeasureLine = MeasureLine.MoveTo(point);
        }

        /// <summary>
        /// True only when the category was set to Sloped.
        /// </summary>
        public bool IsSlopedStrFraming()
        {
            return MeasurementCategoryType == MeasurementCategory.Sloped;
        }
  
    }
}
