/*
 * Represents a track platform made of the children of its child named "segments". Length is the
 * segment count times PSegment.SegmentLength, and a nonzero result is cached. On enable, the
 * platform reactivates every segment and moves itself to z = 100 if it sits behind the origin.
 * Each frame it hides segments more than two segment lengths behind the origin.
 */
using UnityEngine;

public class PPlatform : MonoBehaviour {

    public float ZOffset;

    private int _length;
    private Transform[] _segments;
    public int LevelIndex;

    public int Length {
        get {
            if (_length == 0) {
                var t = transform.FindChild("segments");
                if (t != null) {
                    _length = t.childCount * PSegment.SegmentLength;
                }
            }
            return _length;
        }
    }

    private void OnEnable() {
        if (_segments == null) {
            var parent = transform.FindChild("segments");
            _segments = new Transform[parent.childCount];
            for (int i = 0; i < parent.childCount; i++) {
                _segments[i] = parent.GetChild(i);
            }
        }

        if (transform.position.z < 0) {
            transform.position = new Vector3(0, 0, 100);
        }

        for (int i = 0; i < _segments.Length; i++) {
            _segments[i].gameObject.SetActive(true);
        }
    }

    private void Update() {
        for (int i = 0; i < _segments.Length; i++) {
            var segment = _segments[i];
            if (segment.position.z < -PSegment.SegmentLength * 2) {
                segment.gameObject.SetActive(false);
            }
        }
    }
}
