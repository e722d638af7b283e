// Stand-in of the engine's Collider: a component that rays can hit. There is no physics engine
// here, so no shape is given.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
