/*
 * Compares Revit lines solely by their Direction vectors, delegating equality and hashing to one
 * ParallelVectorEqualityComparer.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using Line = Autodesk.Revit.DB.Line;

namespace TelvaVia.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
	public class ParallelLinesDirectionEqualityComparer
		: IEqualityComparer<Line>
	{
		private IEqualityComparer<XYZ> _parallelVectorEqualityComparer;
		public ParallelLinesDirectionEqualityComparer()
		{
			Initialize();
		}

		/// <summary>
		/// Public; the constructor calls it, and a later call swaps in a fresh vector comparer.
		/// </summary>
		public void Initialize()
		{
			_parallelVectorEqualityComparer = new ParallelVectorEqualityComparer();
		}

		public bool Equals(Line line1, Line line2)
		{
			return _parallelVectorEqualityComparer.Equals(line1.Direction, line2.Direction);
		}

		/// <summary>
		/// Shares the comparer used by Equals, so hashes stay consistent with equality.
		/// </summary>
		public int GetHashCode(Line line)
		{
			return _parallelVectorEqualityComparer.GetHashCode(line.Direction);
		}
	}
}
