/*
 * Represents one track segment SegmentLength long. On first Start, a non-Empty segment of type
 * Gate, Hole, L12, L23 or L13 gets a child "obstacle" at its middle (z = 7), with trigger boxes
 * and a PObstacle of the matching type. It then requests a visual from PLevelBuilder's segment
 * pool and parents it at the segment origin. Each later enable requests a visual again, and each
 * disable deactivates the current one. Unity calls OnEnable before Start, so _started stops that
 * first OnEnable from pulling a second visual.
 */
using System.Collections.Generic;
using UnityEngine;

public class PSegment : MonoBehaviour {

    /// <summary>
    /// PPlatform and PPlatformController use this to turn segment counts into track length; four
    /// segments make 56.
    /// </summary>
    public static int SegmentLength = 14;

    public PSegmentType Type;
    public PLocationType LocationType;
    private Dictionary<PLocationType, GameObject> _transforms;
    private GameObject _go;
    private GameObject _segment;
    private bool _started;
    private readonly Color _borderColor = new Color(0, 1, 1, 0.35f);

    private void Start() {
        // Empty segments never set _started, so no visual is ever requested for them.
        if(Type == PSegmentType.Empty)
            return;

        _transforms = new Dictionary<PLocationType, GameObject>();
        CreateObstacleIfNeeded();
        _started = true;
        GetPoolSegment();
    }

    private void CreateObstacleIfNeeded() {
        switch (Type) {
            case PSegmentType.Gate:
                // The side boxes are centred at z 3.5 and 7 deep in the child, which sits at z 7,
                // so they cover z 7 to 14 of the segment.
                GameObject go = new GameObject("obstacle");
                go.tag = "Obstacle";
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(0, 0, 7);
                go.CreateBoxCollider(new Vector3(2, 1.5f, 3.5f), new Vector3(1f, 3, 7), true);
                go.CreateBoxCollider(new Vector3(-2, 1.5f, 3.5f), new Vector3(1f, 3, 7), true);
                go.CreateBoxCollider(new Vector3(0, -0.4f, 0), new Vector3(5, 1, 3.5f), true);
                var obstacle = go.AddComponent<PObstacle>();
                obstacle.Type = PObstacleType.Gate;
            break;
            case PSegmentType.Hole:
                go = new GameObject("obstacle");
                go.tag = "Obstacle";
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(0, 0, 7);
                // A single floor slab just below ground level (y = -0.4), 5 wide and 3 deep.
                go.CreateBoxCollider(new Vector3(0, -0.4f, 0), new Vector3(5, 1, 3), true);
                obstacle = go.AddComponent<PObstacle>();
                obstacle.Type = PObstacleType.Hole;
            break;
            case PSegmentType.L12:
                go = new GameObject("obstacle");
                go.tag = "Obstacle";
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(0, 0, 7);
                // The 3-wide box centred at x = -0.5 covers x from -2 to 1; L23 mirrors it at x =
                // 0.5.
                go.CreateBoxCollider(new Vector3(-0.5f, -0.4f, 0), new Vector3(3, 1f, 11), true);
                obstacle = go.AddComponent<PObstacle>();
                obstacle.Type = PObstacleType.L12;
            break;
            case PSegmentType.L23:
                go = new GameObject("obstacle");
                go.tag = "Obstacle";
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(0, 0, 7);
                go.CreateBoxCollider(new Vector3(0.5f, -0.4f, 0), new Vector3(3, 1f, 11), true);
                obstacle = go.AddComponent<PObstacle>();
                obstacle.Type = PObstacleType.L23;
            break;
            case PSegmentType.L13:
                go = new GameObject("obstacle");
                go.tag = "Obstacle";
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(0, 0, 7);
                go.CreateBoxCollider(new Vector3(1.5f, -0.4f, 0), new Vector3(1.5f, 1, 11), true);
                go.CreateBoxCollider(new Vector3(-1.5f, -0.4f, 0), new Vector3(1.5f, 1, 11), true);
                obstacle = go.AddComponent<PObstacle>();
                obstacle.Type = PObstacleType.L13;
            break;
        }
    }

    private void OnEnable() {
        if (_started) {
            GetPoolSegment();
        }
    }

    private void GetPoolSegment() {
        _go = Singleton<PLevelBuilder>.Instance.GetSegmentFromPool(Type);
        // The result is used without a null check, so the pool must supply an object for every
        // non-Empty type.
        _go.SetActive(true);
        _go.transform.parent = transform;
        _go.transform.localPosition = Vector3.zero;
    }

    private void OnDisable() {
        if (_go != null) {
            _go.SetActive(false);
        }
    }

    /// <summary>
    /// Editor-only outline, 5 by 3 by SegmentLength, centred at z 7 so it covers the segment from z
    /// 0 to 14.
    /// </summary>
    private void OnDrawGizmos() {
        if (Application.isPlaying)
            return;

        Gizmos.color = _borderColor;
        Gizmos.DrawWireCube(transform.position + new Vector3(0, 1.5f, 7), new Vector3(5, 3, SegmentLength));
    }
}
