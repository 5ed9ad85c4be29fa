using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelvaVia.Revit.InsertExtensions.Common.EqualityComparers;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
	/// <summary>
	/// Treats two vectors as equal when they are parallel, pointing the same way or opposite ways; their
	/// lengths are ignored. The unit vectors are compared with the given point comparer, or to six
	/// decimal places without one.
	/// </summary>
	public class ParallelVectorEqualityComparer
		: IEqualityComparer<XYZ>
	{
		private const int DefaultDigits = 6;
		private readonly IEqualityComparer<XYZ> _pointEqualityComparer;

		public ParallelVectorEqualityComparer()
			: this(new PointEqualityComparer(DefaultDigits))
		{
		}

		public ParallelVectorEqualityComparer(IEqualityComparer<XYZ> pointEqualityComparer)
		{
			_pointEqualityComparer = pointEqualityComparer;
		}

		public bool Equals(XYZ vector1, XYZ vector2)
		{
			XYZ unit1 = Canonical(vector1);
			XYZ unit2 = Canonical(vector2);
			return _pointEqualityComparer.Equals(unit1, unit2) || _pointEqualityComparer.Equals(unit1, unit2.Negate());
		}

		public int GetHashCode(XYZ vector)
		{
			return _pointEqualityComparer.GetHashCode(Canonical(vector));
		}

		/// <summary>
		/// The unit vector, turned so that its first component that is not zero at the compared
		/// precision is positive; a vector and its opposite give the same result.
		/// </summary>
		private static XYZ Canonical(XYZ vector)
		{
			XYZ unit = vector.Normalize();
			for (int i = 0; i < 3; i++)
			{
				double component = Math.Round(unit[i], DefaultDigits);
				if (component != 0)
				{
					return component < 0 ? unit.Negate() : unit;
				}
			}
			return unit;
		}
	}
}
