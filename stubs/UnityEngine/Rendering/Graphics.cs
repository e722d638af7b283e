// Stand-in of the engine's Graphics and Profiler: nothing is rendered or profiled, so a blit
// leaves its destination as it is and samples only mark where they are.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }

        /// <summary>Resamples one texture into the other's size (nearest pixel) where both hold
        /// their pixels (Texture2D); false otherwise.</summary>
        public static bool ConvertTexture(Texture src, Texture dst)
        {
            if (!(src is Texture2D s) || !(dst is Texture2D d) || s.width <= 0 || s.height <= 0) return false;
            Color32[] from = s.GetPixels32();
            var to = new Color32[d.width * d.height];
            for (int y = 0; y < d.height; y++)
                for (int x = 0; x < d.width; x++)
                    to[y * d.width + x] = from[y * s.height / d.height * s.width + x * s.width / d.width];
            d.SetPixels32(to);
            return true;
        }
    }

    public struct CharacterInfo
    {
        public int index;
        public int advance;
        public int minY;
        public int maxY;
        public int minX;
        public int maxX;
        public Vector2 uvTopLeft;
        public Vector2 uvBottomRight;
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }

        public static void EndSample() { }
    }
}

namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        public enum StopBehavior { StopImmediate, FadeOut }

        public static void Stop(StopBehavior stopBehavior) { }
    }
}
