using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem
{
    /// <summary>
    /// A created dimension with what it measures, the elements measured and the side of the
    /// element it stands on. An entry without a dimension is a placeholder: the slot where
    /// dimensions of its type go when they are made later.
    /// </summary>
    public class DimensionInfo
    {
        /// <summary>
        /// A row with no side yet (placeholders of rows that are made later).
        /// </summary>
        public DimensionInfo(Dimension dimension, DimensioningType dimensionType)
            : this(dimension, dimensionType, PositionType.Default)
        {
        }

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

        /// <summary>The cuts the row measures.</summary>
        public List<Cut> Cuts => Items.OfType<Cut>().ToList();

        /// <summary>The openings and holes the row measures.</summary>
        public List<ClosedFaceLoop> OpeningsAndHoles => Items.OfType<ClosedFaceLoop>().ToList();

        /// <summary>Made by the smart dimensions configuration, not by the assembly's own rows.</summary>
        public bool IsSmartDimensionsDimension { get; set; }

        /// <summary>The tag the smart dimensions rule put beside the dimension; moved with it.</summary>
        public IndependentTag SmartDimensionsTag { get; set; }

        public string SmartDimensionsRuleCategoryId { get; set; }
        public string SmartDimensionsRuleGroupId { get; set; }
    }
}
