using UnityEngine;

public class BaseController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	//	 UI methods
	public void Back(){
		// Whoever listens for NavigationEvent.Back decides what going back means.
		Messenger.Broadcast(NavigationEvent.Back);
	}

}
