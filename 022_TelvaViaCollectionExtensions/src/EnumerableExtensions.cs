using System;
using System.Collections.Generic;

namespace TelvaVia.CollectionExtensions
{
    public static class EnumerableExtensions
    {
        /// <summary>Runs the action on each item, in order.</summary>
        public static void ForEachExt<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>A sequence holding just the item.</summary>
        public static IEnumerable<T> OfOneExt<T>(this T item)
        {
            yield return item;
        }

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
