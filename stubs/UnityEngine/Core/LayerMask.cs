// Stand-in of the engine's LayerMask: the engine's built-in layer names and their numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The layer's number, or -1 for a name no layer has.</summary>
        public static int NameToLayer(string layerName) => System.Array.IndexOf(s_Names, layerName);

        /// <summary>The mask's bits, one a layer.</summary>
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }
}
