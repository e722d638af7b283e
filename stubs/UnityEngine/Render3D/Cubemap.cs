// Stand-in of the engine's Cubemap asset: a placeholder texture.
namespace UnityEngine
{
    public class Cubemap : Texture
    {
    }
}
