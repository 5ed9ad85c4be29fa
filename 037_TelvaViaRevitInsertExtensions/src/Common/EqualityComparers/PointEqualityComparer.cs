/*
 * Treats points as equal when each coordinate rounded to _digits decimals agrees, so nearly equal
 * points merge in hash sets and dictionaries. GetHashCode uses the same rounding, so equal points
 * hash alike.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.InsertExtensions.Common.EqualityComparers
{
    /// <summary>Treats two points as equal when their coordinates agree to the given number of decimals.</summary>
    public class PointEqualityComparer : IEqualityComparer<XYZ>
    {
        private readonly int _digits;

        public PointEqualityComparer(int digits)
        {
            _digits = digits;
        }

        public bool Equals(XYZ a, XYZ b)
        {
            if (a is null || b is null)
            {
                return a is null && b is null;
            }
            // With 3 digits, 1.0004 and 0.9996 both round to 1.0 and are equal, but 1.0004 and
            // 1.0006 round to 1.0 and 1.001 and are not.
            return Round(a.X) == Round(b.X) && Round(a.Y) == Round(b.Y) && Round(a.Z) == Round(b.Z);
        }

        public int GetHashCode(XYZ point)
        {
            return (Round(point.X), Round(point.Y), Round(point.Z)).GetHashCode();
        }

        private double Round(double value)
        {
            // Adding 0.0 turns a -0.0 result, such as Math.Round(-0.0001, 3), into +0.0, so both
            // zeros give one hash.
            return Math.Round(value, _digits) + 0.0;
        }
    }
}
