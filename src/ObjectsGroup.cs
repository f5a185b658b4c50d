using UnityEngine;

/// <summary>
/// The gizmo toggle exists, but nothing is drawn.
/// </summary>
public class ObjectsGroup : MonoBehaviour {
    public bool DrawGizmos=false;
    private Vector3 _cubeSize = new Vector3(1, 0.002f, 1);
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    void OnDrawGizmos() {
        if (!DrawGizmos) {
            return;
        }
    }

}
