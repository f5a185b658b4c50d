/*
 * Extension helpers that add a box or sphere collider to a GameObject, set its trigger flag,
 * centre and size or radius, and return the new collider so the caller can keep it.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static BoxCollider CreateBoxCollider(this GameObject go, Vector3 center, Vector3 size, bool isTrigger)
	{
		BoxCollider collider = go.AddComponent<BoxCollider>();
		collider.isTrigger = isTrigger;
		collider.center = center;
		collider.size = size;
		return collider;
	}

	public static SphereCollider CreateSphereCollider(this GameObject go, Vector3 center, float radius, bool isTrigger)
	{
		SphereCollider collider = go.AddComponent<SphereCollider>();
		collider.isTrigger = isTrigger;
		collider.center = center;
		collider.radius = radius;
		return collider;
	}
}
