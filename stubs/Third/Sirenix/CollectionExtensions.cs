// Odin's collection helpers (Sirenix.Utilities) that the files call.
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    public static class CollectionExtensions
    {
        /// <summary>True for a null list or one with no element.</summary>
        public static bool IsNullOrEmpty<T>(this IList<T> list) => list == null || list.Count == 0;

        /// <summary>Adds each element of the range to the set.</summary>
        public static void AddRange<T>(this HashSet<T> hashSet, IEnumerable<T> range)
        {
            foreach (T item in range) hashSet.Add(item);
        }
    }
}
