// Stand-in of UnityEngine.GUIUtility: the system clipboard is kept in memory.
namespace UnityEngine
{
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
