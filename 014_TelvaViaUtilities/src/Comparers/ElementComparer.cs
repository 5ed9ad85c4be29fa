/*
 * Equality by element id, for sets and Distinct. Two nulls are equal, and a null element hashes to
 * 0.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace TelvaVia.Utilities.Comparers
{
    /// <summary>Elements are the same when their ids are.</summary>
    public class ElementComparer<T> : IEqualityComparer<T> where T : Element
    {
        public bool Equals(T x, T y)
        {
            return x?.Id == y?.Id;
        }

        public int GetHashCode(T obj)
        {
            return obj?.Id.GetHashCode() ?? 0;
        }
    }
}
