using System;
using TelvaVia.WorkshopDrawings.TextNote;

namespace TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.Faces
{
    /// <summary>
    /// What is known of a cut: its kind, the sides it lies on, its sub type, the kind the face
    /// parser found for it (a cut may turn out to be an opening) and, for an opening, the side it
    /// may be dimensioned from instead.
    /// </summary>
    public class CutInfo
    {
        public CutInfo(TypeOfCut typeOfCut, PositionType position, CutSubType subType, TypeOfCut subTypeOfCut)
            : this(typeOfCut, position, subType, subTypeOfCut, PositionType.None)
        {
        }

        public CutInfo(TypeOfCut typeOfCut, PositionType position, CutSubType subType, TypeOfCut subTypeOfCut, PositionType openingAlternativePosition)
        {
            TypeOfCut = typeOfCut;
            Position = position;
            SubType = subType;
            SubTypeOfCut = subTypeOfCut;
            OpeningAlternativePosition = openingAlternativePosition;
        }

        public TypeOfCut TypeOfCut { get; set; }
        public PositionType Position { get; set; }
        public CutSubType SubType { get; set; }
        public TypeOfCut SubTypeOfCut { get; set; }
        public PositionType OpeningAlternativePosition { get; set; }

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
