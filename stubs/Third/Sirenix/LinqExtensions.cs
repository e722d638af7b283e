// Stand-in of Odin Inspector's utilities (Sirenix.Utilities): the collection and engine-object
// helpers the hall's dialogs call.

namespace Sirenix.Utilities
{
    public static class UnityExtensions
    {
        /// <summary>True for null and for an engine object already destroyed.</summary>
        public static bool SafeIsUnityNull(this UnityEngine.Object obj)
        {
            return obj == null;
        }
    }
}
