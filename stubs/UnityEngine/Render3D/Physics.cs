// Stand-in of the engine's physics queries. No physics engine runs and no collider has a shape, so
// a ray finds nothing.
namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>There is no physics scene, so a ray hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            return false;
        }

        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            return 0;
        }
    }
}
