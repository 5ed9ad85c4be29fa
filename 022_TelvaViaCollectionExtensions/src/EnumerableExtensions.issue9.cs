using System;
using System.Collections.Generic;

namespace TelvaVia.CollectionExtensions
{
    public static partial class EnumerableExtensions
    {
        /// <summary>The items with the first of each key, in order.</summary>
        public static IEnumerable<T> DistinctByExt<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            var seen = new HashSet<TKey>();
            foreach (T item in items)
            {
                if (seen.Add(key(item))) yield return item;
            }
        }
    }
}
