// Stand-in of URP's per-camera data: which of the pipeline's renderers the camera uses.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public int rendererIndex { get; private set; } = -1;

        public void SetRenderer(int index) => rendererIndex = index;
    }
}
