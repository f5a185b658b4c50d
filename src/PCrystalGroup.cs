/*
 * Editor helper for a group of crystals. Outside play mode it snaps its local position to a
 * half-unit grid, and its gizmos join the crystals in order.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class PCrystalGroup : MonoBehaviour
{
	[HideInInspector]
	public PCrystalGroupType Type;
	
	public Color GizmoColor = Color.yellow;
		
	public Transform[] Crystals;
	
	void Update ()
	{
		if(!Application.isPlaying)
		{
			SnapToGrid();
		}
	}
	
	void SnapToGrid ()
	{
		Vector3 pos = transform.localPosition;

		// Floors to the grid, so 1.3 becomes 1.0 and -0.2 becomes -0.5; x is then clamped to [-2,
		// 2].
		pos.x = Mathf.FloorToInt(pos.x / 0.5f) * 0.5f;
		pos.x = Mathf.Clamp(pos.x, -2, 2);

		pos.y = 0.0f;

		pos.z = Mathf.FloorToInt(pos.z / 0.5f) * 0.5f;
		
		transform.localPosition = pos;
	}
	
	void OnDrawGizmos ()
	{
		Gizmos.color = GizmoColor;
		Vector3? prevPos = null;
		if (Crystals.Length == 0) {
			return;
		}
		for(var i = 0; i < Crystals.Length; i++)
		{
			var crystal = Crystals[i];
			// Null entries are skipped, so the line joins the neighbours on either side.
			if(crystal == null)
				continue;
			if(prevPos != null)
			{
				Gizmos.DrawLine (prevPos.Value, crystal.position);
			}
			prevPos = crystal.position;			
		}
		
	}
}
