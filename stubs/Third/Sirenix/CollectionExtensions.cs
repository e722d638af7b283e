// Odin's collection helpers (Sirenix.Utilities) that the files call (a set's AddRange is in
// LinqExtensions.cs).
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    public static class CollectionExtensions
    {
        /// <summary>True for a null list or one with no element.</summary>
        public static bool IsNullOrEmpty<T>(this IList<T> list) => list == null || list.Count == 0;
    }
}
