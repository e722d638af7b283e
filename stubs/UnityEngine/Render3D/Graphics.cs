// Stand-in of the engine's Graphics: a GPU copy; nothing is rendered, so a blit draws nothing.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }
    }
}
