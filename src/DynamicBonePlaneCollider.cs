/*
 * Plane collider for Dynamic Bone particles. It builds a plane from one axis of the transform and
 * the world-space center, then moves any particle on the wrong side straight back onto the plane.
 * The gizmo draws the same normal as a one-unit line from that center.
 */
using UnityEngine;

[AddComponentMenu("Dynamic Bone/Dynamic Bone Plane Collider")]
public class DynamicBonePlaneCollider : DynamicBoneColliderBase
{
	private void OnValidate()
	{
	}

	public override void Collide(ref Vector3 particlePosition, float particleRadius)
	{
		// Vector3.up remains the normal only when m_Direction matches none of the three cases
		// below.
		Vector3 normal = Vector3.up;
		switch (m_Direction)
		{
		case Direction.X:
			normal = base.transform.right;
			break;
		case Direction.Y:
			normal = base.transform.up;
			break;
		case Direction.Z:
			normal = base.transform.forward;
			break;
		}
		Vector3 point = base.transform.TransformPoint(m_Center);
		Plane plane = new Plane(normal, point);
		float distanceToPoint = plane.GetDistanceToPoint(particlePosition);
		// Outside keeps particles on the positive side of the normal, and any other bound keeps
		// them on the negative side. For example, a distance of -0.3 with Outside moves the
		// particle 0.3 along the normal, which places it exactly on the plane.
		if (m_Bound == Bound.Outside)
		{
			if (distanceToPoint < 0f)
			{
				particlePosition -= normal * distanceToPoint;
			}
		}
		else if (distanceToPoint > 0f)
		{
			particlePosition -= normal * distanceToPoint;
		}
	}

	private void OnDrawGizmosSelected()
	{
		if (!base.enabled)
		{
			return;
		}
		// Yellow marks an Outside bound and magenta marks an inside bound.
		if (m_Bound == Bound.Outside)
		{
			Gizmos.color = Color.yellow;
		}
		else
		{
			Gizmos.color = Color.magenta;
		}
		Vector3 normal = Vector3.up;
		switch (m_Direction)
		{
		case Direction.X:
			normal = base.transform.right;
			break;
		case Direction.Y:
			normal = base.transform.up;
			break;
		case Direction.Z:
			normal = base.transform.forward;
			break;
		}
		Vector3 point = base.transform.TransformPoint(m_Center);
		Gizmos.DrawLine(point, point + normal);
	}
}
