// Stand-in of the engine's Graphics and Profiler: nothing is rendered or profiled, so a blit
// leaves its destination as it is and samples only mark where they are.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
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

        public static bool isFinished { get; private set; } = true;

        public static void Stop(StopBehavior stopBehavior) => isFinished = true;
    }
}
