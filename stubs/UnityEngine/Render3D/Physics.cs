// Stand-in of the engine's physics queries. No physics engine runs and no collider has a shape, so
// a ray finds nothing.
namespace UnityEngine
{
    public static class Physics
    {
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            return 0;
        }
    }
}
