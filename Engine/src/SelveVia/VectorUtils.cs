using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// Vector comparisons for the move and rotate components.
    /// </summary>
    public static class VectorUtils
    {
        /// <summary>
        /// Exact component equality; with approximately, each component within Mathf.Approximately.
        /// </summary>
        public static bool Vector3Equals(Vector3 a, Vector3 b, bool approximately = false)
        {
            if (approximately)
            {
                return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y) && Mathf.Approximately(a.z, b.z);
            }
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        /// <summary>
        /// Whether point lies between from and to: its projection on the line from-to falls within
        /// the segment. With from equal to to, only that point is inside.
        /// </summary>
        public static bool InsidePoint(Vector3 point, Vector3 from, Vector3 to)
        {
            Vector3 segment = to - from;
            float lengthSqr = segment.sqrMagnitude;
            if (lengthSqr <= 0f)
            {
                return Vector3Equals(point, from, true);
            }
            float t = Vector3.Dot(point - from, segment) / lengthSqr;
            return t >= 0f && t <= 1f;
        }
    }
}
