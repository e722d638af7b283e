// Stand-in of the Dynamic Bone asset's collider base: a collider's axis, centre and side, and the
// two calls the bone simulation makes on it (Prepare each frame, Collide for each particle).
using UnityEngine;

public class DynamicBoneColliderBase : MonoBehaviour
{
    public enum Direction { X, Y, Z }

    public enum Bound { Outside, Inside }

    public Direction m_Direction = Direction.Y;
    public Vector3 m_Center = Vector3.zero;
    public Bound m_Bound = Bound.Outside;

    public virtual void Prepare()
    {
    }

    /// <summary>Moves the particle out of the collider; true when it was inside.</summary>
    public virtual bool Collide(ref Vector3 particlePosition, float particleRadius)
    {
        return false;
    }
}
