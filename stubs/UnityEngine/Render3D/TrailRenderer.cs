// Stand-in of the engine's TrailRenderer: no trail is drawn, so clearing it has nothing to drop.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }
}
