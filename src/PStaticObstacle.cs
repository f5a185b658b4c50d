/*
 * Snaps an obstacle placed in the editor onto a grid each Update. It runs in edit mode and in play
 * mode inside the editor. It also draws its collider boxes as tinted gizmos and broadcasts
 * Obstacle when the Player enters its trigger. Snapping depends on Type: y is always zeroed, x is
 * floored, fixed or set to a cell centre, and z is floored, sometimes plus 0.5.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PStaticObstacle : MonoBehaviour {

    public PObstacleType Type;

    private Color _redColor = new Color(1, 0, 0, 0.5f);
    private Color _blueColor = new Color(0, 0, 1, 0.5f);

	void Awake () {
	    
	}

    void Update() {
        if (!Application.isEditor)
            return;

        // Works on localPosition, so the grid is relative to the parent.
        Vector3 bound = transform.localPosition;
        switch (Type) {
            case PObstacleType.Point:
            case PObstacleType.V2:
                // Example: x 1.7 and z 3.2 become x 1 and z 3.5; FloorToInt rounds down, so x -0.3
                // becomes -1.
                bound.x = Mathf.FloorToInt(bound.x);
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            case PObstacleType.HM:
                bound.x = 0;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            case PObstacleType.Hole:
                bound.x = 0;
                bound.y = 0;
                // Hole, V23, V13 and Gate snap to whole z without the half offset.
                bound.z = Mathf.FloorToInt(bound.z);
                break;
            case PObstacleType.L12:
                // Lane types get a fixed x: -1 for L12, 0 for L13 and 1 for L23.
                bound.x = -1;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            case PObstacleType.L13:
                bound.x = 0;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            case PObstacleType.L23:
                bound.x = 1;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            case PObstacleType.V23:
                bound.x = Mathf.FloorToInt(bound.x);
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z);
                break;
            case PObstacleType.V13:
            case PObstacleType.Gate:
                bound.x = 0;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z);
                break;
            case PObstacleType.HB:
                bound.x = 0;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            case PObstacleType.HTM:
                bound.x = 0;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
            default:
                // Unlisted types, such as V12 and the dinosaur types, snap both x and z to cell
                // centres, so x 1.2 becomes 1.5.
                bound.x = Mathf.FloorToInt(bound.x) + 0.5f;
                bound.y = 0;
                bound.z = Mathf.FloorToInt(bound.z) + 0.5f;
                break;
        }
        // Written back on every call, so any manual offset from the grid is undone on the next
        // Update.
        transform.localPosition = bound;
    }

    /// <summary>
    /// Unlike PObstacle, this broadcast carries no type.
    /// </summary>
    protected virtual void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            Messenger.Broadcast("Obstacle");
        }
    }

    void OnDrawGizmos() {
        // The local-to-world matrix draws collider centres and sizes in the object's own space, so
        // its rotation and scale apply.
        Gizmos.matrix = transform.localToWorldMatrix;
        switch (Type) {
            case PObstacleType.Hole:
            case PObstacleType.L12:
            case PObstacleType.L13:
            case PObstacleType.L23:
                Gizmos.color = _blueColor;
                break;
            default:
                Gizmos.color = _redColor;
                break;
        }
        // Blue marks Hole and the lane types, red everything else; every BoxCollider on the object
        // is drawn.
        foreach (var col in gameObject.GetComponents<BoxCollider>()) {
            Gizmos.DrawCube(col.center, col.size);
        }
    }
}
