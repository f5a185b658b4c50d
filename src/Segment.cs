/*
 * Marks a segment as straight, a left turn or a right turn.
 */
using UnityEngine;

public class Segment : MonoBehaviour
{
	public enum SegmentType { Straight = 0, TurnLeft, TurnRight }

    public SegmentType Type;
}
