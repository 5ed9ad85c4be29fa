using System;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// Kind of a cut in an element: a cut from a side, an opening through it, a hole (closed loop
    /// inside a face).
    /// </summary>
    [Flags]
    public enum TypeOfCut
    {
        INVALID = 0,
        Cut = 1,
        Opening = 2,
        Hole = 4,
    }

    /// <summary>
    /// A standard cut is square to the element's sides; any other is non-standard.
    /// </summary>
    public enum CutSubType
    {
        Standart,
        NonStantart,
    }

    /// <summary>
    /// What is known of a cut: its kind, the sides it lies on, its sub type and the kind it had
    /// before it was reclassified.
    /// </summary>
    public class CutInfo
    {
        public CutInfo(TypeOfCut typeOfCut, PositionType position, CutSubType subType, TypeOfCut lastTypeOfCut)
            : this(typeOfCut, position, subType, lastTypeOfCut, PositionType.None)
        {
        }

        public CutInfo(TypeOfCut typeOfCut, PositionType position, CutSubType subType, TypeOfCut lastTypeOfCut, PositionType throughPosition)
        {
            TypeOfCut = typeOfCut;
            Position = position;
            SubType = subType;
            LastTypeOfCut = lastTypeOfCut;
            ThroughPosition = throughPosition;
        }

        public TypeOfCut TypeOfCut { get; set; }
        public PositionType Position { get; set; }
        public CutSubType SubType { get; set; }
        public TypeOfCut LastTypeOfCut { get; set; }
        /// <summary>Sides the cut goes through (an opening from front to back).</summary>
        public PositionType ThroughPosition { get; set; }

        /// <summary>
        /// Keeps of position only the two sides of the axis that side belongs to (Left/Right,
        /// Top/Bottom or Front/Back); a position found while searching along one axis can't name a
        /// side of another.
        /// </summary>
        public static void FixPositionType(ref PositionType position, PositionType side)
        {
            PositionType axis;
            if (side == PositionType.Left || side == PositionType.Right)
                axis = PositionType.Left | PositionType.Right;
            else if (side == PositionType.Top || side == PositionType.Bottom)
                axis = PositionType.Top | PositionType.Bottom;
            else if (side == PositionType.Front || side == PositionType.Back)
                axis = PositionType.Front | PositionType.Back;
            else
                return;
            position &= axis;
        }
    }
}
