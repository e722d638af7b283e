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

        /// <summary>The layers whose volumes the camera takes its effects from.</summary>
        public LayerMask volumeLayerMask = 1;

        /// <summary>The overlay cameras drawn over this one, in order.</summary>
        public System.Collections.Generic.List<Camera> cameraStack { get; } = new System.Collections.Generic.List<Camera>();
    }

    public static class CameraExtensions
    {
        /// <summary>The camera's URP data, added on first ask as URP does.</summary>
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera)
        {
            var data = camera.gameObject.GetComponent<UniversalAdditionalCameraData>();
            return data != null ? data : camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
        }
    }
}
