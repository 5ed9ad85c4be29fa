/*
 * Extension test that treats a null list and an empty list alike.
 */
using System.Collections;

namespace TelvaVia.Utilities
{
    public static class CollectionUtils
    {
        public static bool IsNullOrEmptyIList(this IList list)
        {
            return list == null || list.Count == 0;
        }
    }
}
