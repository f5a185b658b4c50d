/*
 * Obstacle placed in the editor that keeps itself on a per-type grid: every frame, edit mode
 * included, SnapToGrid rewrites its local position by Type, mostly pinning x and y and rounding z.
 * On Start it moves itself and its children onto the "Locked" layer. Its gizmos draw, in
 * translucent red, the space that the moving types sweep, sized from each type's MoveLength.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class CObstacle : MonoBehaviour
{
	public static readonly PObstacleType[] ConstructorObstacleTypes =
	{
		PObstacleType.Point,
		PObstacleType.HM,
		PObstacleType.V12,
		PObstacleType.V2,
		PObstacleType.V23,
		PObstacleType.V12,
		PObstacleType.HB,
		PObstacleType.Trispike,
		PObstacleType.Vico,
		PObstacleType.Luci,
		PObstacleType.Ovi
	};

	public PObstacleType Type;

	[HideInInspector]
	public bool OviRandomThrow;

	private void Update()
	{		
		SnapToGrid();
	}

	private void SnapToGrid()
	{
		Vector3 pos = transform.localPosition;

		switch (Type)
		{
		case PObstacleType.Point:
		case PObstacleType.V2:
			// Whole-unit x clamped to -2..2: x 2.7 floors to 2, x -3.2 floors to -4 and clamps to
			// -2.
			pos.x = Mathf.FloorToInt(pos.x);
			pos.x = Mathf.Clamp(pos.x, -2f, 2f);
			pos.y = 0;
			// Adding 0.5 after flooring centres z in its unit cell: 7.9 becomes 7.5.
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		case PObstacleType.HM:
			pos.x = 0f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		case PObstacleType.Hole:
			pos.x = 0f;
			pos.y = 0f;
			// Here z stays on the whole-unit boundary, without the 0.5 offset.
			pos.z = Mathf.FloorToInt(pos.z);
			break;
		case PObstacleType.L12:
			pos.x = -1f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		case PObstacleType.L13:
			pos.x = 0f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		case PObstacleType.L23:
			pos.x = 1f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z);
			break;
		case PObstacleType.V23:
			pos.x = 0f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z);
			break;
		case PObstacleType.V13:
		case PObstacleType.V12:
		case PObstacleType.Gate:
			pos.x = 0f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z);
			break;
		case PObstacleType.HB:
			pos.x = 0f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		case PObstacleType.HTM:
			pos.x = 0f;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		case PObstacleType.Trispike:
			// Sides snap to x 1 or -1 by sign, with x exactly 0 going to -1; z snaps to 0.5 steps,
			// so 3.7 becomes 3.5.
			pos.x = pos.x > 0 ? 1 : -1;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z / 0.5f) * 0.5f;
			break;
		case PObstacleType.Ovi:
			pos.x = pos.x > 0 ? 1 : -1;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z / 0.5f) * 0.5f;
			break;
		case PObstacleType.Vico:
			pos.x = pos.x > 0 ? 1 : -1;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z / 0.5f) * 0.5f;
			break;
		case PObstacleType.Luci:
			pos.x = pos.x > 0 ? 1 : -1;
			pos.y = 0f;
			pos.z = Mathf.FloorToInt(pos.z / 0.5f) * 0.5f;
			break;
		default:
			// Types without a case centre x and z in their unit cells: x 1.2 becomes 1.5.
			pos.x = Mathf.FloorToInt(pos.x) + 0.5f;
			pos.y = 0;
			pos.z = Mathf.FloorToInt(pos.z) + 0.5f;
			break;
		}
		transform.localPosition = pos;
	}

	private void Start()
	{
		// The result includes this object's own Transform, so the root changes layer too; inactive
		// children are skipped by default.
		Transform[] children = GetComponentsInChildren<Transform>();
		foreach (var t in children)
		{
			t.gameObject.layer = LayerMask.NameToLayer("Locked");
		}	
	}

	private void OnDrawGizmos()
	{
		Color fill = Color.red;
		fill.a = 0.3f;
		Gizmos.color = fill;
		float move;
		switch (Type)
		{
			case PObstacleType.Trispike:
				move = Trispike.MoveLength;
				// The box reaches MoveLength ahead along +z and is 3 wide and 3 tall, with its
				// base at the obstacle.
				Gizmos.DrawCube(transform.position + new Vector3(0f, 1.5f, move / 2f), new Vector3(3f, 3f, move));
				break;
			case PObstacleType.Vico:
				move = Vico.MoveLength;
				// The travel box reaches MoveLength behind along -z; the second box, 1x2x1, marks
				// the body.
				Gizmos.DrawCube(transform.position + new Vector3(0f, 0.5f, -move / 2f), new Vector3(1f, 1f, move));
				Gizmos.DrawCube(transform.position + new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f));
				break;
			case PObstacleType.Luci:
				move = Luci.MoveLength;
				Gizmos.DrawCube(transform.position + new Vector3(0f, 0.5f, -move / 2f), new Vector3(1f, 1f, move));
				Gizmos.DrawCube(transform.position + new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f));
				break;
			case PObstacleType.Ovi:
				// Cubes on both sides, plus a 110-long strip centred 35 ahead that spans z from
				// -20 to 90; types without a case draw nothing.
				Gizmos.DrawCube(transform.position + new Vector3(1f, 0.5f, 0f), new Vector3(1f, 1f, 1f));
				Gizmos.DrawCube(transform.position + new Vector3(-1f, 0.5f, 0f), new Vector3(1f, 1f, 1f));
				Gizmos.DrawCube(transform.position + new Vector3(0f, 0.5f, 35f), new Vector3(1f, 1f, 110f));
				break;
		}
	}
}
