/*
 * Holds a segment's PSegmentType; on Start it moves itself and its active children onto the
 * "Locked" layer.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class CSegment : MonoBehaviour
{
	public PSegmentType Type;

    private void Start()
	{
		Transform[] children = GetComponentsInChildren<Transform>();
		foreach (var t in children)
		{
			t.gameObject.layer = LayerMask.NameToLayer("Locked");
		}
	}

	
}
