// Stand-in of Odin Inspector's utilities (Sirenix.Utilities): the collection and engine-object
// helpers the hall's dialogs call.

namespace Sirenix.Utilities
{
    public static class LinqExtensions
    {
        /// <summary>Adds each element of the range to the set.</summary>
        public static void AddRange<T>(this System.Collections.Generic.HashSet<T> hashSet, System.Collections.Generic.IEnumerable<T> range)
        {
            foreach (T item in range) hashSet.Add(item);
        }
    }

    public static class UnityExtensions
    {
        /// <summary>True for null and for an engine object already destroyed.</summary>
        public static bool SafeIsUnityNull(this UnityEngine.Object obj)
        {
            return obj == null;
        }
    }
}
