// Stand-in of the engine's GraphicsSettings: which render pipeline asset is in use. None is set up
// unless the program assigns one.
namespace UnityEngine.Rendering
{
    public static class GraphicsSettings
    {
        public static RenderPipelineAsset currentRenderPipeline { get; }
    }

    public abstract class RenderPipelineAsset : ScriptableObject
    {
    }
}
