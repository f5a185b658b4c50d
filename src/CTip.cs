/*
 * Tip marker that pins itself to x 0, y 0 and a floored whole-unit z every frame, even in edit
 * mode, and outlines its box collider in green.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CTip : MonoBehaviour
{
	public TipType Type;

	private void Update()
	{
		SnapToGrid();
	}

	private void SnapToGrid()
	{
		Vector3 pos = transform.localPosition;
		pos.x = 0f;
		pos.y = 0f;
		pos.z = Mathf.FloorToInt(pos.z);
		transform.localPosition = pos;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		BoxCollider b = (BoxCollider) gameObject.collider;
		Gizmos.DrawWireCube(transform.position + b.center, b.size);
	}
}
