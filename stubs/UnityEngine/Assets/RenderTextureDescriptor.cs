// Stand-in of the engine's RenderTextureDescriptor: the settings a render texture is made with.
namespace UnityEngine
{
    public struct RenderTextureDescriptor
    {
        public RenderTextureDescriptor(int width, int height)
        {
            this.width = width;
            this.height = height;
            colorFormat = RenderTextureFormat.Default;
            depthBufferBits = 0;
            useMipMap = false;
            autoGenerateMips = true;
        }

        public int width { get; set; }
        public int height { get; set; }
        public RenderTextureFormat colorFormat { get; set; }
        public int depthBufferBits { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; }
    }
}
