/*
 * Plane collider for bone particles: Prepare builds a world-space plane from the chosen local axis
 * and the transformed centre, and Collide moves a particle on the wrong side back onto that plane,
 * so Prepare has to run before Collide.
 */
using UnityEngine;

[AddComponentMenu("Dynamic Bone/Dynamic Bone Plane Collider")]
public class DynamicBonePlaneCollider : DynamicBoneColliderBase
{
	private void OnValidate()
	{
	}

	public override void Prepare()
	{
		Vector3 normal = Vector3.up;
		switch (m_Direction)
		{
		case DynamicBoneColliderBase.Direction.X:
			normal = base.transform.right;
			break;
		case DynamicBoneColliderBase.Direction.Y:
			normal = base.transform.up;
			break;
		case DynamicBoneColliderBase.Direction.Z:
			normal = base.transform.forward;
			break;
		}
		Vector3 position = base.transform.TransformPoint(m_Center);
		this.m_Plane.SetNormalAndPosition(normal, position);
	}

	public override bool Collide(ref Vector3 particlePosition, float particleRadius)
	{
		// Signed distance, positive on the normal's side; Outside keeps particles on that side,
		// e.g. distance -0.2 moves the particle 0.2 along the normal onto the plane.
		float distanceToPoint = this.m_Plane.GetDistanceToPoint(particlePosition);
		if (m_Bound == DynamicBoneColliderBase.Bound.Outside)
		{
			if (distanceToPoint < 0f)
			{
				particlePosition -= this.m_Plane.normal * distanceToPoint;
				return true;
			}
		}
		else if (distanceToPoint > 0f)
		{
			particlePosition -= this.m_Plane.normal * distanceToPoint;
			return true;
		}
		return false;
	}

	private void OnDrawGizmosSelected()
	{
		if (!enabled)
		{
			return;
		}
		// Rebuilds the plane so the drawn normal follows the current transform.
		Prepare();
		if (m_Bound == DynamicBoneColliderBase.Bound.Outside)
		{
			Gizmos.color = Color.yellow;
		}
		else
		{
			Gizmos.color = Color.magenta;
		}
		Vector3 v = base.transform.TransformPoint(m_Center);
		Gizmos.DrawLine(v, v + this.m_Plane.normal);
	}

	private Plane m_Plane;
}
