// Stand-in of the engine's Ray: an origin and a normalised direction.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        private Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            mDirection = direction.normalized;
        }
    }
}
