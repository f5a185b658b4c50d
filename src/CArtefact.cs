/*
 * Item placed in the editor that snaps its world position to a grid every frame, even in edit
 * mode, and draws a GizmosColor sphere.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CArtefact : PItem
{
	public Color GizmosColor;

	private void Update()
	{		
		SnapToGrid();
	}

	private void SnapToGrid()
	{
		Vector3 pos = transform.position;
		pos.x = Mathf.FloorToInt(pos.x / 0.5f) * 0.5f;
		pos.y = Mathf.Max(Mathf.FloorToInt(pos.y / 0.5f) * 0.5f, 0.5f);
		pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
		transform.position = pos;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = GizmosColor;
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}
