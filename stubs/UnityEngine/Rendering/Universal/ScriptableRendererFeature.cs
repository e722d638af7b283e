// Stand-in of URP's renderer feature: a named pass that can be switched on and off.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRendererFeature : ScriptableObject
    {
        private bool mActive = true;

        public void SetActive(bool active) => mActive = active;
    }
}
