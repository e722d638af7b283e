// Stand-in of URP's per-camera data: which of the pipeline's renderers the camera uses.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        /// <summary>Whether the pipeline keeps the camera's colour and depth as textures (the game's effects read them).</summary>
        public bool requiresColorTexture { get; set; }
        public bool requiresDepthTexture { get; set; }

        public int rendererIndex { get; private set; } = -1;

        public void SetRenderer(int index) => rendererIndex = index;
    }
}
