/*
 * A component with empty Start and Update; it has no behaviour.
 */
using UnityEngine;

public class LoadingPage : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
