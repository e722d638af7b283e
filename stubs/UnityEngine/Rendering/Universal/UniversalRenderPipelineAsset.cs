// Stand-in of URP's pipeline asset: holds its renderer.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset : RenderPipelineAsset
    {
        public ScriptableRenderer scriptableRenderer { get; }
    }
}
