using UnityEngine;

//Объекты которые можно собирать
public class PickableObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Shows the item again when it is reused.
    /// </summary>
    protected void OnEnable() {
        collider.enabled = renderer.enabled = true;
    }

    /// <summary>
    /// Any trigger contact hides the item. Disabling the collider stops repeat pickups until it is
    /// enabled again.
    /// </summary>
    protected void OnTriggerEnter(Collider other) {
        if (renderer.enabled) {
            collider.enabled = renderer.enabled = false;
        }
    }
}
