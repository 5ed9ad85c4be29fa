using System.Collections.Generic;

namespace TelvaVia.CollectionExtensions
{
    public static partial class EnumerableExtensions
    {
        /// <summary>A sequence holding just the item.</summary>
        public static IEnumerable<T> OfOneExt<T>(this T item)
        {
            yield return item;
        }
    }
}
