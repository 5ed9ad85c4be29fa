/*
 * Holds an include set and an exclude set of PositionType flags and decides whether a given
 * position passes them, plus an equality comparer that matches items with identical include and
 * exclude sets. Allow is the filter itself: a position passes when position.Has reports at least
 * one individual flag of IncludePositions and none of ExcludePositions.
 */
using TelvaVia.WorkshopDrawings.TextNote;
using TelvaVia.Utilities.EnumUtils;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    public class CutSorterConfigItemComparer : IEqualityComparer<CutSorterConfigItem>
        {
        public bool Equals(CutSorterConfigItem x, CutSorterConfigItem y)
        {
            // Returns false when either side is null, even when both are null.
            return x != null && y != null &&

                x.ExcludePositions == y.ExcludePositions &&
                x.IncludePositions == y.IncludePositions;
        }

        public int GetHashCode(CutSorterConfigItem obj)
        {
            // OR-ing the two sets means items with the include and exclude values swapped get the
            // same hash; equal items still always hash alike, which is what Equals needs.
            return (obj.IncludePositions | obj.ExcludePositions).ToString().GetHashCode();
        }
    }

    public class CutSorterConfigItem
    {
        private PositionType _excludePositions;
        private PositionType _includePositions;

        public CutSorterConfigItem()
        {

        }

        public CutSorterConfigItem(PositionType includePositions, PositionType excludePositions )
        {
            _includePositions = includePositions;
            _excludePositions = excludePositions;
        }

        public PositionType ExcludePositions
        {
            get
            {
                return _excludePositions;
            }
            set
            {
                _excludePositions = value;
            }
        }

        public PositionType IncludePositions
        {
            get
            {
                return _includePositions;
            }
            set
            {
                _includePositions = value;
            }
        }

        /// <summary>
        /// With an IncludePositions that yields no individual flags, Any is false and nothing is
        /// allowed; an exclude set that yields no flags blocks nothing.
        /// </summary>
        public bool Allow(PositionType position)
        {
            try
            {
                if (IncludePositions.GetIndividualFlags().Any(x => position.Has(x)) && 
                    ExcludePositions.GetIndividualFlags().All(x => !position.Has(x)))
                    return true;
            }
            catch { }
            // Reached when the include test fails, an exclude flag matches, or the flag helpers
            // throw, so any exception counts as not allowed.
            return false;
        }
    }
}
