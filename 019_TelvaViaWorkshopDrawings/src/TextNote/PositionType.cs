using System;

namespace TelvaVia.WorkshopDrawings.TextNote
{
    /// <summary>
    /// Where something lies or is placed relative to an element in a view (sides, corners and
    /// text placements); flags, so a cut or a dimension can be on several sides at once.
    /// </summary>
    [Flags]
    public enum PositionType
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        Front = 16,
        Back = 32,
        Center = 64,
        Undefined = 128,
        Above = 256,
        Below = 512,
        Middle = 1024,
        TopLeft = Top | Left,
        TopRigth = Top | Right,
        /// <summary>The side a dimension goes to when nothing else is said (placeholders).</summary>
        Default = Top,
        UP = Top,
        TOP = Top,
        BOTTOM = Bottom,
        CENTER = Center,
    }
}
