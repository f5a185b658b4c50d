/*
 * Amulet pickup placed in the editor: on Start it marks itself as an amulet and names its
 * GameObject after AmuletType, each frame (edit mode included) it snaps to a grid, and its sphere
 * gizmo is colored by type.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class CAmulet : PItem
{
	public Color GizmosColor;

	public AmuletType AmuletType;

    void Start()
	{		
		Type = PItemTypes.Amulet;
		gameObject.name = "Amulet_" + AmuletType.ToString();
	}

	private void Update()
	{		
		SnapToGrid();
	}

	private void SnapToGrid()
	{
		Vector3 pos = transform.localPosition;
		// Floors to 0.5 steps, then clamps: x 1.3 becomes 1.0, x 3.7 becomes 2.
		pos.x = Mathf.FloorToInt(pos.x / 0.5f) * 0.5f;
		pos.x = Mathf.Clamp(pos.x, -2f, 2f);
		pos.y = Mathf.FloorToInt(pos.y / 0.5f) * 0.5f;
		// Centres z in its unit cell: 4.8 becomes 4.5.
		pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
		pos.y = Mathf.Clamp(pos.y, 0.5f, 2.5f);
		transform.localPosition = pos;
	}

	private void OnDrawGizmos()
	{
		switch (AmuletType)
		{
			case AmuletType.Keeper:
				Gizmos.color = Color.green;
				break;
			case AmuletType.Score2X:
				Gizmos.color = Color.red;
				break;
			case AmuletType.Invincibility:
				Gizmos.color = Color.cyan;
				break;
			case AmuletType.Magnet:
				Gizmos.color = Color.yellow;
				break;
			default:
				Gizmos.color = Color.white;
				break;
		}

		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}
