// Stand-in of the engine's ParticleSystemRenderer: a renderer kind that is told apart from the
// others; no particles are drawn.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
