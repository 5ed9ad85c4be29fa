/*
 * Holds per-rule marking options as plain settable properties with defaults, adding no behavior
 * beyond what NamingRule supplies. Most flags default to true and each side setting defaults to
 * Outer, so a freshly constructed rule marks members and prints their positions until changed. The
 * general, left, right, marking and mark-position sides each keep their own value, and no setter
 * changes another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    /// <summary>
    /// The Obsolete attribute makes the compiler warn at each place this type is used while still
    /// letting it compile.
    /// </summary>
    [Obsolete("For new items with marking rules use NamingRuleByParameterCommon")]
    public class NamingRuleCommon : NamingRule, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool MarkMembers { get; set; } = true;

        private bool _enableMarkPositionMembers = true;
        /// <summary>
        /// Defaults to false, unlike the enable flag below, which starts true; the two are stored
        /// separately.
        /// </summary>
        public bool MarkPositionMembers { get; set; }
        public bool EnableMarkPositionMembers
        {
            get => _enableMarkPositionMembers;
            set => _enableMarkPositionMembers = value;
        }

        public bool PrintMembersPositions { get; set; } = true;
        public bool PrintMembersPositionsProjectedToSide { get; set; }
        public bool IncludeRotatedPrintElementPositions { get; set; } = true;
        public bool IncludeWithCutEndsPrintElementPositions { get; set; } = true;

        private LayoutMarkingSideEnum _membersPositionsProjectedToSide =
            LayoutMarkingSideEnum.Outer;

        public bool PrintDetailPositionLines { get; set; }

        public LayoutMarkingSideEnum MembersPositionsProjectedToSide
        {
            get => _membersPositionsProjectedToSide;
            set => _membersPositionsProjectedToSide = value;
        }

        /// <summary>
        /// Separate switches for left and right positions, each paired with its own side property
        /// below.
        /// </summary>
        public bool ProjectMembersLeftSidePositionsToSide { get; set; }
        public bool ProjectMembersRightSidePositionsToSide { get; set; }

        private LayoutMarkingSideEnum _membersLeftPositionsProjectedToSide =
            LayoutMarkingSideEnum.Outer;

        private LayoutMarkingSideEnum _membersRightPositionsProjectedToSide =
            LayoutMarkingSideEnum.Outer;

        public LayoutMarkingSideEnum MembersLeftPositionsProjectedToSide
        {
            get => _membersLeftPositionsProjectedToSide;
            set => _membersLeftPositionsProjectedToSide = value;
        }

        public LayoutMarkingSideEnum MembersRightPositionsProjectedToSide
        {
            get => _membersRightPositionsProjectedToSide;
            set => _membersRightPositionsProjectedToSide = value;
        }

        private LayoutMarkingSideEnum _markingSide = LayoutMarkingSideEnum.Outer;
        private LayoutMarkingSideEnum _markPositionSide = LayoutMarkingSideEnum.Outer;

        public LayoutMarkingSideEnum MarkingSide
        {
            get => _markingSide;
            set => _markingSide = value;
        }
        
        public LayoutMarkingSideEnum MarkPositionSide
        {
            get => _markPositionSide;
            set => _markPositionSide = value;
        }

        public bool PrintSidePositionArrows { get; set; }
        public bool MoveOverlappingPositionMarks { get; set; }

        /// <summary>
        /// Each instance gets its own new list starting with Outer then Inner.
        /// </summary>
        private List<LayoutMarkingSideEnum> _projectionSides =
            new List<LayoutMarkingSideEnum>
            {
                LayoutMarkingSideEnum.Outer,
                LayoutMarkingSideEnum.Inner
            };

        /// <summary>
        /// Excluded from XML serialization, so a deserialized rule keeps the Outer and Inner
        /// default from the field initializer rather than a stored value. The setter has no null
        /// check and stores the given list reference without copying it.
        /// </summary>
        [XmlIgnore]
        public List<LayoutMarkingSideEnum> ProjectionSides
        {
            get => _projectionSides;
            set => _projectionSides = value;
        }
    }
}
