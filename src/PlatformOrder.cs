using UnityEngine;

/// <summary>
/// Placeholder behaviour. Both Unity callbacks are empty.
/// </summary>
public class PlatformOrder : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
