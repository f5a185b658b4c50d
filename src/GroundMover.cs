using UnityEngine;

public class GroundMover : MonoBehaviour
{
    private float _distance;
    public float Speed = 15;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        _distance += Speed * Time.deltaTime;

        Vector3 pos = transform.position;
        // Loops position every 14 units, e.g. distance 30 gives z = -2.
        pos.z = -_distance%14;
        transform.position = pos;
	}
}
