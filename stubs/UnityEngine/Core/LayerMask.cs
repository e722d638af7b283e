// Stand-in of the engine's LayerMask: the engine's built-in layer names and their numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The layer's number, or -1 for a name no layer has.</summary>
        public static int NameToLayer(string layerName) => System.Array.IndexOf(s_Names, layerName);
    }
}
