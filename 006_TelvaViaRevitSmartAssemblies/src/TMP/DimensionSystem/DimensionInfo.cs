using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// What a dimension line measures (openings, rebars, totals, ...).
    /// </summary>
    public enum DimensioningType
    {
        CUSTOM,
        TotalHeight,
        TotalWidth,
        Openings,
        ClosedLoopHole,
        DoublePositionJoined,
        GravityPoint,
        Grid,
        HostedDetailsSteel,
        HostedMassesConrete,
        Rebar,
        SmartDimensions,
    }

    /// <summary>
    /// A created dimension with what it measures, the elements measured and the side of the
    /// element it stands on. An entry without a dimension is a placeholder: the slot where
    /// dimensions of its type go when they are made later.
    /// </summary>
    public class DimensionInfo
    {
        public DimensionInfo(Dimension dimension, DimensioningType dimensionType, PositionType position)
            : this(dimension, dimensionType, new List<object>(), position)
        {
        }

        /// <summary>
        /// items: what the dimension measures (elements, cuts, bars).
        /// </summary>
        public DimensionInfo(Dimension dimension, DimensioningType dimensionType, IEnumerable items, PositionType position)
        {
            Dimension = dimension;
            DimensionType = dimensionType;
            Items = items?.Cast<object>().ToList() ?? new List<object>();
            Position = position;
        }

        public Dimension Dimension { get; set; }
        public DimensioningType DimensionType { get; set; }
        public List<object> Items { get; set; }
        public List<Element> Elements => Items.OfType<Element>().ToList();
        public PositionType Position { get; set; }
    }
}
