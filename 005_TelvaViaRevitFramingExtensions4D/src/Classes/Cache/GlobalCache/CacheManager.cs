using System;
using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Cache.GlobalCache
{
    /// <summary>
    /// Objects shared for the session by key; Clear drops them all, so the next Get builds anew.
    /// </summary>
    public static class CacheManager
    {
        private static readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public static T Get<T>(string key, Func<T> create) where T : class
        {
            lock (Items)
            {
                if (Items.TryGetValue(key, out object item) && item is T cached)
                    return cached;
                T created = create();
                Items[key] = created;
                return created;
            }
        }

        public static void Clear()
        {
            lock (Items)
                Items.Clear();
        }
    }
}
